/*
 * Input for one settlement line. Amount is required, while POS, cash desk, tracking values and the
 * PosInvoiceSettlementType are optional and stay null when omitted.
 */
using RENNOTIA.Valtelix.Domain.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceSettlementItemParamDto
{
    public decimal Amount { get; set; }
    public long? PosCode { get; set; }
    public long? CashDeskCode { get; set; }
    public string? TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    public PosInvoiceSettlementType? Type { get; set; }
}
