namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

using RENNOTIA.Valtelix.Application.Enums.Accounting;

/// <summary>
/// Excel export of articles over the account tree, dates, numbers and fiscal years; nullable
/// filters apply only when set.
/// </summary>
public sealed class ExportExcelListVm : ExportExcelVm
{
    public long? GroupAccountCode { get; set; }

    public long? LedgerAccountCode { get; set; }

    public long? SubsidiaryAccountCode { get; set; }

    public long? DetailAccountCode { get; set; }

    public long? CostCenterAccountCode { get; set; }

    public long? ProjectAccountCode { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public long? FromNumber { get; set; }

    public long? ToNumber { get; set; }

    /// <summary>
    /// Fiscal years are shorts, like FiscalYear in GetDocumentVm.
    /// </summary>
    public short? FromFiscalYear { get; set; }

    public short? ToFiscalYear { get; set; }

    public long? ReferenceDocumentCode { get; set; }

    public bool? HasReferenceDocument { get; set; }

    public long? CurrencyTypeCode { get; set; }

    public bool? IsFinalized { get; set; }

    public bool? IsSettled { get; set; }

    public bool? HasBankDiscrepancyLink { get; set; }

    /// <summary>
    /// Null Types applies no type filter.
    /// </summary>
    public IEnumerable<AccDocumentType>? Types { get; set; }

    /// <summary>قبل از اولین ماده مرتبط که در تاریخ های ما بین محدوده تاریخ قرار می گیرد، ماده مرتبط از تاریخی زودتر بارگیری شود</summary>
    public bool LoadPreviousBalance { get; set; }

    /// <summary> متن جستجو </summary>
    public string? SelectionCriteria { get; set; }

    /// <summary>
    /// Exports CSV instead of Excel when true.
    /// </summary>
    public bool IsCsv { get; set; }

    /// <summary>دفتر روزنامه (دارای حساب های ترازنامه ای و سود و زیان) (نوع 1) ـ دفتر روزنامه (دارای فقط حساب های معین) (نوع 2) ـ دفتر روزنامه شرح محور (گروه بندی بر اساس شرح) (نوع 3) ـ گردش حسابکل ترازنامه و سود و زیان تفصیلی (نوع 4) ـ گردش حسابکل ترازنامه ای (نوع 5)</summary>
    public int GroupedCommercialBook { get; set; }
}
