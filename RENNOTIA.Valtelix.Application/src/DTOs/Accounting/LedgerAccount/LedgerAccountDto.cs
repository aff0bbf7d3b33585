using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;

/// <summary>
/// General ledger account. FinancialStatementName stays empty until GetFinancialStatementName is
/// called with a translator.
/// </summary>
public class LedgerAccountDto
{
    /// <summary>
    /// کد حساب کل 
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// شماره گروه 
    /// </summary>
    public long? GroupCode { get; set; }
    /// <summary>
    /// نام فارسی حساب کل
    /// </summary>
    public string? Name { get; set; }
    /// <summary>
    /// نام لاتین حساب کل
    /// </summary>
    public string LatinName { get; set; }
    /// <summary>
    /// وضعیت فعالبودن حساب
    /// </summary>
    public int State { get; set; }
    /// <summary>
    /// کد صورت مالی
    /// </summary>
    public long? FinancialStatementCode{get;set;}
    /// <summary>
    /// نام صورت مالی
    /// </summary>
    public string? FinancialStatementName  { get;  set; }
    /// <summary>
    /// گرفتن نام صورت مالی
    /// </summary>
    /// <param name="translate"></param>
    public void GetFinancialStatementName(ITranslate translate)
    {
        // Any code not listed here, including null, falls through to the temporary account label.
        // For example, a null FinancialStatementCode yields translate.TemporaryAccount. Each enum
        // value is cast to long so that it can be matched against the long code.
        FinancialStatementName = FinancialStatementCode switch
        {
            (long)FinancialStatement.CurrentAssets => translate.CurrentAssets,
            (long)FinancialStatement.NonCurrentAssets => translate.NonCurrentAssets,
            (long)FinancialStatement.CurrentLiabilities => translate.CurrentLiabilities,
            (long)FinancialStatement.NonCurrentLiabilities => translate.NonCurrentLiabilities,
            (long)FinancialStatement.ShareHolders => translate.ShareHolders,
            (long)FinancialStatement.DisciplinaryAccounts => translate.DisciplinaryAccounts,
            _ => translate.TemporaryAccount
        };
    }
    /// <summary>
    /// تعداد زیرشاخه‌ها
    /// </summary>
    public int ChildCount { get; set; }

}
