/*
 * Request to settle an order's invoice, identified by serial and fiscal year, with optional
 * payment details, a tip given as an amount and as an item, discounts, and a flag for cash desk
 * auto-printing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class SettleOrderingCommand : IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
    /// <summary>
    /// Every collection and tip member is nullable, so a request may carry none of them.
    /// </summary>
    public IEnumerable<ShopInvoiceSettlementItemParamDto>? Details { get; set; }
    public decimal? TipAmount { get; set; }
    public OrderingItemParamDto? Tip { get; set; }
    public IEnumerable<OrderingSettlementDiscountParamDto>? Discount { get; set; }
    public bool IsCashDeskAutoPrint { get; set; }
}
