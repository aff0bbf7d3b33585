using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.PosInvoice;

/// <summary>
/// Input of a point-of-sale invoice: the customer, the lines and the settlements that pay it. The
/// date, store, shopping centre and cash desk come from the current cash desk, not from here.
/// </summary>
public class PosInvoiceParamDto
{
    public long CorrespondentCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }
    public IEnumerable<FactorItemParamDto> Items { get; set; } = [];
    /// <summary>
    /// The payments of the invoice; at least one is required.
    /// </summary>
    public IEnumerable<FactorTrsItemParamDto> Settlements { get; set; } = [];
}
