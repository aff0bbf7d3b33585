using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

/// <summary>
/// Input for creating a shop invoice. Items has no initializer, so a request without items leaves
/// it null.
/// </summary>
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
    public IEnumerable<ShopInvoiceItemParamDto> Items { get; set; }
    /// <summary>
    /// Settlements is optional, and null means none were sent.
    /// </summary>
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
    /// Both Sale enum namespaces are imported, so the type is fully qualified to pick the
    /// Application one.
    /// </summary>
    public RENNOTIA.Valtelix.Application.Enums.Sale.PosInvoiceType Type { get; set; }
}

public class ShopInvoiceItemParamDto
{
    public long Index { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string? ProductId { get; set; }
    public long UnitCode { get; set; }
    public decimal Qty { get; set; }
    /// <summary>
    /// SumPrice is given per line. Nothing here derives it from Qty.
    /// </summary>
    public decimal SumPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public string? ProductSerialNumber { get; set; }
    public string? ProductExpireDate { get; set; }
    public string? ProductTrackingCode { get; set; }
    public string? ProductTrackingDate { get; set; }
    public long? BaseCode { get; set; }
    public long? Code { get; set; }
}

public class ShopInvoiceSettlementItemParamDto
{
    public decimal Amount { get; set; }
    public long? PosCode { get; set; }
    public long? CashDeskCode { get; set; }
    public string? TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    /// <summary>
    /// This is qualified to the Domain enum for the same reason as PosInvoiceType above.
    /// </summary>
    public RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType? Type { get; set; }
}
