using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

/// <summary>
/// A wallet accepted at a point of sale, stored in Sl_PointOfSale_Wallet.
/// </summary>
[Table("Sl_PointOfSale_Wallet")]
public class PointOfSale_Wallet
{
    public short PointOfSaleCode { get; set; }
    public long WalletCode { get; set; }
}
