/*
 * Input for a POS invoice: correspondent, settlement lines, item lines and a PosInvoiceType. If
 * Type is never set, it reads as the enum's zero value.
 */
using Utils;
using RENNOTIA.Valtelix.Application.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoicePosParamDto
{
    public long CorrespondentCode { get; set; }
    public string? CorrespondentTel { get; set; }
    public string? CorrespondentTitle { get; set; }
    public IEnumerable<ShopInvoiceSettlementItemParamDto> Settlements { get; set; } = null!;
    public IEnumerable<ShopInvoiceItemParamDto> Items { get; set; } = null!;
    public PosInvoiceType Type { get; set; }
}
