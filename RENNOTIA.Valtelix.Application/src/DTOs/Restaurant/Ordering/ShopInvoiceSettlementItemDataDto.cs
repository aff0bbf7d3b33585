/*
 * One settlement line: an amount with an optional PosCode or cash desk code, a tracking code and
 * local tracking date, and a nullable PosInvoiceSettlementType.
 */
using RENNOTIA.Valtelix.Domain.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class ShopInvoiceSettlementItemDataDto
{
    public decimal Amount { get; set; }
    public long? PosCode { get; set; }
    public long? CashDeskCode { get; set; }
    public string? TrackingCode { get; set; }
    public string? TrackingDateLocal { get; set; }
    public PosInvoiceSettlementType? Type { get; set; }
}
