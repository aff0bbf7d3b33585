/*
 * Shapes shop invoices for reading. ShopInvoiceDto is a full invoice with its item lines and
 * settlements, and ShopInvoiceHeaderDto is a header-only row with totals, currency, issuer and
 * sale system. ShopInvoiceSettlementSummaryDto totals a group of invoices by amount and payment
 * kind. Each item carries its modifiers and its product units, and each settlement carries POS,
 * tracking and transaction-type data. ShopInvoiceMelroriaDto builds on ShopInvoiceDto and adds
 * tip, table, guest, pager, zone and shipping fields.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Domain.Enums.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceDto
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public DateTime Date { get; set; }
    public string? Time { get; set; }
    public int DocumentTypeCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }
    public long CorrespondentCode { get; set; }
    /// <summary>
    /// Unlike the header's computed DateLocal, this is a plain settable string. It starts as null!
    /// and stays null until filled.
    /// </summary>
    public string DateLocal { get; set; } = null!;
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
    /// Items has no initializer and is null until assigned. SettleItems is declared nullable, so an
    /// invoice can carry null there instead of an empty list.
    /// </summary>
    public IEnumerable<ShopInvoiceItemDto> Items { get; set; }
    public IEnumerable<ShopInvoiceSettlementDto>? SettleItems { get; set; }
}

public class ShopInvoiceHeaderDto
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public DateTime Date { get; set; }
    /// <summary>
    /// Computed from Date by the GetSystemDate extension in Utils on every read. It has no setter,
    /// so it can't be assigned directly and always follows the current Date.
    /// </summary>
    public string DateLocal => Date.GetSystemDate();
    public string Time { get; set; }
    public short FiscalYear { get; set; }
    public long CurrencyTypeCode { get; set; }
    public string CurrencyTypeName { get; set; }
    public long? AccDocumentNumber { get; set; }
    public decimal SumTax { get; set; }
    public decimal SumToll { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumNetPrice { get; set; }
    public string? CorrespondentName { get; set; }
    public long CorrespondentCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string DocumentTypeName { get; set; }
    public string? IssuerUserName { get; set; }
    public int IssuerUserCode { get; set; }
    /// <summary>
    /// Non-nullable with null! as its start value, so it reads null until set.
    /// </summary>
    public string Summary { get; set; } = null!;
    public DateTime RegDate { get; set; }
    /// <summary>
    /// Derived from RegDate in the same way that DateLocal is derived from Date, and also
    /// read-only.
    /// </summary>
    public string RegDateLocal => RegDate.GetSystemDate();
    public short? SaleModelCode { get; set; }
    public string SaleModelName { get; set; }
    public string SaleSystemName { get; set; }
}

public class ShopInvoiceItemDto
{
    public long Code { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string? ProductName { get; set; }
    public string? ProductId { get; set; }
    public byte? ProductNature { get; set; }
    public string? ProductTrackingState { get; set; }
    public bool ProductTaxInPrice { get; set; }
    public decimal ProductTax { get; set; }
    public decimal ProductToll { get; set; }
    public string? ProductSerialNumber { get; set; }
    public string? ExpireDate { get; set; }
    public decimal Qty { get; set; }
    public decimal RemainQty { get; set; }
    /// <summary>
    /// Qty, RemainQty and Ratio are kept as separate decimals. Nothing in this class computes one
    /// from another, and the price, discount, tax and net totals aren't computed here either.
    /// </summary>
    public decimal Ratio { get; set; }
    public decimal SumPrice { get; set; }
    public decimal Price { get; set; }
    public decimal MainPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public decimal ValueAdded { get; set; }
    public decimal NetPrice { get; set; }
    public long UnitCode { get; set; }
    public string Summary { get; set; } = null!;
    public long StoreCode { get; set; }
    public string? StoreName { get; set; }
    /// <summary>
    /// Stored as a byte, so it can hold only 0 to 255.
    /// </summary>
    public byte CurrencyDecimalCount { get; set; }
    public long BaseCode { get; set; }
    public bool HasAutoOpenModifier { get; set; }
    /// <summary>
    /// Starts as an empty collection, so callers can enumerate it with no null check even when no
    /// modifiers are loaded.
    /// </summary>
    public IEnumerable<ShopInvoiceItemModifierDto> Modifiers { get; set; } = [];

    /// <summary>
    /// Starts as an empty List that can be added to in place, unlike Modifiers, which is exposed as
    /// IEnumerable.
    /// </summary>
    public List<ProductUnitDto> Units { get; set; } = [];
}

public class ShopInvoiceItemModifierDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public decimal Price { get; set; }
}

/// <summary>
/// Extends ShopInvoiceDto with per-order fields and keeps its items, settlements and totals.
/// </summary>
public class ShopInvoiceMelroriaDto : ShopInvoiceDto
{
    public decimal TipAmount { get; set; }
    public short TableCode { get; set; }
    public short GuestCount { get; set; }
    public short PagerNo { get; set; }
    /// <summary>
    /// Nullable, unlike the other short fields here, so the sale type can be left unset.
    /// </summary>
    public short? SaleType { get; set; }
    public string? ZoneName { get; set; }
    public decimal ShippingCost { get; set; }
    /// <summary>
    /// Starts at -1 rather than the 0 default of the other numeric fields, so an instance whose
    /// zone was never assigned can be told apart from one set to 0.
    /// </summary>
    public long ZoneCode { get; set; } = -1;
}

public class ShopInvoiceSettlementDto
{
    public long Code { get; set; }
    public long InvoiceSerial { get; set; }
    /// <summary>
    /// Declared nullable yet initialized with null!, which just leaves it null.
    /// </summary>
    public string? Summary { get; set; } = null!;

    public decimal Amount { get; set; }
    public long? PosCode { get; set; }
    public string? PosName { get; set; }
    public string? TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    /// <summary>
    /// A separate string beside TrackingDate. This class doesn't derive one from the other.
    /// </summary>
    public string? TrackingDateLocal { get; set; }
    public long CorrespondentCode { get; set; }

    public int TrsOperationTypeCode { get; set; }
    public string? TrsOperationTypeName { get; set; }
    public int TrsTypeCode { get; set; }
    public string? TrsTypeName { get; set; }
}

public class ShopInvoiceSettlementSummaryDto
{
    public decimal SumNetPrice { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumCash { get; set; }
    public decimal SumPos { get; set; }
    public decimal SumPay { get; set; }
    /// <summary>
    /// Gives the number of invoices the sums above were taken over. If it is 0, the sums describe
    /// no invoices.
    /// </summary>
    public int InvoiceCount { get; set; }
}
