/*
 * Sets up a sale model with its document types, cash desk and shopping center, service-charge
 * settings, a cash cap, allowed payment methods and price-list switches. Every member is
 * independent and the class checks none of them.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;

public class SaleModelHeaderDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;

    public int DocumentTypeCode { get; set; }
    public int CashDeskCode { get; set; }
    public short? ShoppingCenterCode { get; set; }
    public string? DocumentTypeName { get; set; }
    public int? ReserveDocumentTypeCode { get; set; }
    public string? ReserveDocumentTypeName { get; set; }

    /// <summary>
    /// Nothing here applies ServiceChargeIsPercent or ServiceChargeAmount. Whatever reads them
    /// decides how the three service-charge values combine.
    /// </summary>
    public bool HasServiceCharge { get; set; }
    public bool ServiceChargeIsPercent { get; set; }
    public decimal ServiceChargeAmount { get; set; }

    /// <summary>
    /// MaxCashAmount is nullable, so null means no cap was supplied, unlike 0.
    /// </summary>
    public decimal? MaxCashAmount { get; set; }

    public bool CanPayByCash { get; set; }
    public bool CanPayByPos { get; set; }
    public bool CanPayByGateway { get; set; }
    public bool CanPayByWallet { get; set; }
    public bool CanPayByDebit { get; set; }

    /// <summary>
    /// There are seven price-list switches, numbered 0 to 6, each a separate boolean.
    /// </summary>
    public bool HasPriceList0 { get; set; }
    public bool HasPriceList1 { get; set; }
    public bool HasPriceList2 { get; set; }
    public bool HasPriceList3 { get; set; }
    public bool HasPriceList4 { get; set; }
    public bool HasPriceList5 { get; set; }
    public bool HasPriceList6 { get; set; }
    public bool HasTrackingCode { get; set; }
}
