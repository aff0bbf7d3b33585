/*
 * Extends ShopInvoiceDto with tip, table, guest count, pager, zone, sale type and shipping cost.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceMelroriaDto : ShopInvoiceDto
{
    public decimal TipAmount { get; set; }
    public short TableCode { get; set; }
    public short GuestCount { get; set; }
    public short PagerNo { get; set; }
    /// <summary>
    /// ZoneCode defaults to -1 instead of 0, so an unset zone can be told apart from zone 0.
    /// </summary>
    public long ZoneCode { get; set; } = -1;
    public short? SaleType { get; set; }
    public string? ZoneName { get; set; }
    public decimal ShippingCost { get; set; }
}
