/*
 * Request for settling an ordering's invoice, identified by serial and fiscal year, with payment
 * detail lines, an optional tip given as an amount and/or an item, optional discounts, and a
 * cash-desk auto-print flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class SettleOrderingCommand : IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
    public IEnumerable<ShopInvoiceSettlementItemParamDto> Details { get; set; }
    public decimal? TipAmount { get; set; }
    public OrderingItemParamDto? Tip { get; set; }
    public IEnumerable<OrderingSettlementDiscountParamDto>? Discount { get; set; }
    public bool IsCashDeskAutoPrint { get; set; }
}
