/*
 * Input for creating or editing a shop invoice: correspondent, date and time, optional number,
 * currency, store, items, settlements, rounding and sale model.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceParamDto
{
    public long CorrespondentCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }
    public DateTime Date { get; set; }
    public string Time { get; set; } = null!;
    /// <summary>
    /// Number, CurrencyTypeCode, CurrencyRate and ReferenceCode are nullable, so leaving them out
    /// gives null rather than 0.
    /// </summary>
    public long? Number { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public decimal? CurrencyRate { get; set; }
    public string? Summary { get; set; }
    public string? ProductDeliveryAddress { get; set; }
    public long StoreCode { get; set; }
    public long? ReferenceCode { get; set; }
    /// <summary>
    /// Items and Settlements are null until assigned, so enumerating either one unset throws
    /// NullReferenceException.
    /// </summary>
    public IEnumerable<ShopInvoiceItemParamDto> Items { get; set; } = null!;
    public IEnumerable<ShopInvoiceSettlementItemParamDto> Settlements { get; set; } = null!;
    public decimal? RoundAmount { get; set; }
    public short? SaleModelCode { get; set; }
}
