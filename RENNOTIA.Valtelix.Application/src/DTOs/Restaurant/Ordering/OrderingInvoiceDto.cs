/*
 * An invoice view of an order. It holds header data, sum totals, item lines and settlement lines,
 * plus restaurant fields such as table, pager, zone, shipping cost and print counters.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class OrderingInvoiceDto
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public DateTime Date { get; set; }
    public string? Time { get; set; }
    public int DocumentTypeCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }
    public long CorrespondentCode { get; set; }
    public string? DateLocal { get; set; }
    public short FiscalYear { get; set; }
    public string? IssuerUserName { get; set; }
    /// <summary>
    /// The sum fields are stored values. Nothing here checks them against the item lines.
    /// </summary>
    public decimal SumPrice { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumNetPrice { get; set; }
    public short? OrderingChannelCode { get; set; }
    public short? SaleModelCode { get; set; }
    public string? Summary { get; set; }
    public long ReferenceCode { get; set; }
    /// <summary>
    /// Items and SettleItems have no default, so either may be null.
    /// </summary>
    public IEnumerable<OrderingInvoiceItemDto>? Items { get; set; }
    public IEnumerable<ShopInvoiceSettlementDto>? SettleItems { get; set; }
    public decimal TipAmount { get; set; }
    public short TableCode { get; set; }
    public string? TableName { get; set; }
    public short GuestCount { get; set; }
    public short PagerNo { get; set; }
    public short? SaleType { get; set; }
    /// <summary>
    /// Defaults to -1 rather than 0, so an instance whose zone was never set holds -1.
    /// </summary>
    public long ZoneCode { get; set; } = -1;
    public string? ZoneName { get; set; }
    public decimal ShippingCost { get; set; }
    public short? TakeAwayType { get; set; }
    public byte StorePrintCount { get; set; }
    public byte CashDeskPrintCount { get; set; }
    public decimal RoundAmount { get; set; }
    public decimal RoundAmountBase { get; set; }
}
