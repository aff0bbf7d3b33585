/*
 * Carries the input for registering a shop invoice. ShopInvoiceParamDto is a full invoice with
 * date, store, currency, reference and rounding. ShopInvoicePosParamDto is a point-of-sale invoice
 * holding only the correspondent, items, settlements and an invoice type. Both use
 * ShopInvoiceItemParamDto lines and ShopInvoiceSettlementItemParamDto payments.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceParamDto
{
    public long CorrespondentCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }
    public DateTime Date { get; set; }
    public string? Time { get; set; }
    public long? Number { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public decimal? CurrencyRate { get; set; }
    public string? Summary { get; set; }
    public string? ProductDeliveryAddress { get; set; }
    public long StoreCode { get; set; }
    public long? ReferenceCode { get; set; }
    /// <summary>
    /// Items is non-nullable but has no initializer, so it stays null until set. Settlements, by
    /// contrast, is declared nullable.
    /// </summary>
    public IEnumerable<ShopInvoiceItemParamDto> Items { get; set; }
    public IEnumerable<ShopInvoiceSettlementItemParamDto>? Settlements { get; set; }
    public decimal? RoundAmount { get; set; }
    public short? SaleModelCode { get; set; }
}

public class ShopInvoicePosParamDto
{
    public long CorrespondentCode { get; set; }
    public string? CorrespondentTel { get; set; }
    public string? CorrespondentTitle { get; set; }
    public IEnumerable<ShopInvoiceSettlementItemParamDto>? Settlements { get; set; }
    public IEnumerable<ShopInvoiceItemParamDto> Items { get; set; }
    /// <summary>
    /// Written with its full namespace, which fixes which of the two imported Sale enum namespaces
    /// the type comes from.
    /// </summary>
    public RENNOTIA.Valtelix.Application.Enums.Sale.PosInvoiceType Type { get; set; }
}

public class ShopInvoiceSettlementItemParamDto
{
    public decimal Amount { get; set; }
    /// <summary>
    /// The POS code and cash desk code are both nullable, so a settlement can name either one,
    /// both, or neither.
    /// </summary>
    public long? PosCode { get; set; }
    public long? CashDeskCode { get; set; }
    public string? TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    /// <summary>
    /// Fully qualified for the same reason as the invoice type. Null leaves the settlement kind
    /// unset.
    /// </summary>
    public RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType? Type { get; set; }
}
