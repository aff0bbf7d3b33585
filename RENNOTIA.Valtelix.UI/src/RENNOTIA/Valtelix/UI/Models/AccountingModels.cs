/*
 * Plain view models that bundle DTOs and CurrencyTypeItemDto lookup lists for several save forms
 * and a turnover report. They hold no logic and set no defaults, so every list and DTO is null
 * until the caller assigns it.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;

public class NotificationSaveViewModel
{
    public BulletinDto Bulletin { get; set; }
}


public class FinancialYearSaveViewModel
{
    public FiscalYearDto FiscalYear { get; set; }
}


public class CashDeskSaveViewModel
{
    public IEnumerable<CurrencyTypeItemDto> CurrencyTypes { get; set; }
    public CashDeskDetailDto CashDesk { get; set; }
}


public class BankAccountSaveViewModel
{
    public IEnumerable<CurrencyTypeItemDto> CurrencyTypes { get; set; }
    public BankModel Bank { get; set; }
}

public class TafsilGroupSaveViewModel
{
    public IEnumerable<CurrencyTypeItemDto> CurrencyTypes { get; set; }
}


public class OpeningDocumentSaveSettingViewModel
{
    public IEnumerable<CurrencyTypeItemDto> CurrencyTypes { get; set; }
}


public class AccountingReportTurnover
{
    public IEnumerable<CurrencyTypeItemDto> CurrencyTypes { get; set; }
    public IEnumerable<FiscalYearItemDto> FiscalYears { get; set; }
    public bool IsRemainedMod { get; set; }
    /// <summary>
    /// From and To are plain ints with no range check, so nothing requires From to be at most To,
    /// and both read as zero when left unset.
    /// </summary>
    public int From { get; set; }
    public int To { get; set; }
}
