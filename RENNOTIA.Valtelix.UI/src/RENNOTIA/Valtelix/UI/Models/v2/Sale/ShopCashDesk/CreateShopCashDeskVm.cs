/*
 * Holds a non-nullable store code, an optional shopping center, an initial balance and a summary.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.ShopCashDesk;

public class CreateShopCashDeskVm
{
    public long StoreCode { get; set; }

    public short? ShoppingCenterCode { get; set; }

    public decimal InitialBalance { get; set; }

    public string? Summary { get; set; }
}
