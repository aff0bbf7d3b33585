using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

/// <summary>
/// A POS device of a point of sale, stored in Sl_PointOfSale_Pos (PosCode in PosCashCode).
/// </summary>
[Table("Sl_PointOfSale_Pos")]
public class PointOfSale_Pos
{
    public short PointOfSaleCode { get; set; }
    public long PosCode { get; set; }
}
