/*
 * Holds one shop invoice with its header values, totals, channel and sale-model codes, plus line
 * items and settlement rows.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceDto
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public DateTime Date { get; set; }
    public string Time { get; set; } = null!;
    public int DocumentTypeCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }
    public long CorrespondentCode { get; set; }
    /// <summary>
    /// DateLocal is stored as plain text here, unlike ShopInvoiceHeaderDto, which computes it from
    /// Date.
    /// </summary>
    public string? DateLocal { get; set; }
    public short FiscalYear { get; set; }
    public string? IssuerUserName { get; set; }
    public decimal SumPrice { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumNetPrice { get; set; }
    public short? OrderingChannelCode { get; set; }
    public short? SaleModelCode { get; set; }
    public string? Summary { get; set; }
    public long ReferenceCode { get; set; }
    
    /// <summary>
    /// Items and SettleItems are null until assigned despite their null! initializers, so
    /// enumerating either one unset throws NullReferenceException.
    /// </summary>
    public IEnumerable<ShopInvoiceItemDto> Items { get; set; } = null!;
    public IEnumerable<ShopInvoiceSettlementDto> SettleItems { get; set; } = null!;
    
}
