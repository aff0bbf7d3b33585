/*
 * Describes which sale models a user can see and use: a list of per-model entries and a flag for
 * showing locked ones. Each entry carries enable and access flags, its document type and reserve
 * document type, cash desk and shopping center links, service charge settings, a cash cap, payment
 * method flags and seven price list flags.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.SaleModel;

public class RestaurantSaleModelAccessDto
{
    /// <summary>
    /// Initialized to an empty list, so a new instance reads as having no entries rather than null.
    /// </summary>
    public List<RestaurantSaleModelAccessItemDto> SaleModels { get; set; } = new();
    public bool ShowLockedItems { get; set; }

}

public class RestaurantSaleModelAccessItemDto
{
    /// <summary>
    /// SaleModelCode and Code are both shorts held side by side on each entry.
    /// </summary>
    public short SaleModelCode { get; set; }
    public bool IsEnable { get; set; }
    public bool HasAccess { get; set; }

    public short Code { get; set; }

    public string Name { get; set; }

    public int DocumentTypeCode { get; set; }

    public int CashDeskCode { get; set; }

    public short? ShoppingCenterCode { get; set; }

    public string DocumentTypeName { get; set; }

    public int? ReserveDocumentTypeCode { get; set; }

    public string ReserveDocumentTypeName { get; set; }

    public bool HasServiceCharge { get; set; }

    /// <summary>
    /// This flag is stored beside ServiceChargeAmount; this type does no calculation with the two.
    /// </summary>
    public bool ServiceChargeIsPercent { get; set; }

    public decimal ServiceChargeAmount { get; set; }

    public decimal? MaxCashAmount { get; set; }

    public bool CanPayByCash { get; set; }

    public bool CanPayByPos { get; set; }

    public bool CanPayByGateway { get; set; }

    public bool CanPayByWallet { get; set; }

    public bool CanPayByDebit { get; set; }

    /// <summary>
    /// There are seven flags, HasPriceList0 through HasPriceList6, one for each numbered price
    /// list.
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
