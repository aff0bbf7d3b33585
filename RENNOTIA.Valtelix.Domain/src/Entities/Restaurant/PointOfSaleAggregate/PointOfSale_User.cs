using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

/// <summary>
/// A user allowed to work at a point of sale, stored in Sl_PointOfSale_User.
/// </summary>
[Table("Sl_PointOfSale_User")]
public class PointOfSale_User
{
    public short PointOfSaleCode { get; set; }
    public int UserCode { get; set; }
}
