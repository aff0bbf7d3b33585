/*
 * Collects turnover filter criteria on top of the inherited filter fields: five optional account
 * codes, date, number and fiscal year ranges, a finalized flag, two plain flags and a set of
 * document types.
 */
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.SubsidiaryAccount;

public sealed class GetSubsidiaryAccountTurnoverVm : FilterVm
{
    public long? GroupAccountCode { get; set; }
    public long? LedgerAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    /// <summary>
    /// IsFinalized is nullable, so it has an unset state besides true and false, whereas
    /// HasTurnover and HasBalance read as false when unset.
    /// </summary>
    public bool? IsFinalized { get; set; }
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    public IEnumerable<AccDocumentType>? Types { get; set; }
}
