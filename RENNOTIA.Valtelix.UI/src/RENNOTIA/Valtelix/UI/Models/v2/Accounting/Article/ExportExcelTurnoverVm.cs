/*
 * Criteria for a turnover export: optional codes for six account levels, date, number and
 * fiscal-year ranges, currency, finalized and settled flags, and document types. Unlike the other
 * Excel exports here, it is not sealed and does not derive from ExportExcelVm.
 */
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

public class ExportExcelTurnoverVm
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

    public short? FromFiscalYear { get; set; }

    public short? ToFiscalYear { get; set; }

    public long? CurrencyTypeCode { get; set; }

    public bool? IsFinalized { get; set; }

    public bool? IsSettled { get; set; }

    public IEnumerable<AccDocumentType>? Types { get; set; }

    /// <summary>
    /// A single string rather than a list; this class does not split or check it.
    /// </summary>
    public string? Columns { get; set; }
}
