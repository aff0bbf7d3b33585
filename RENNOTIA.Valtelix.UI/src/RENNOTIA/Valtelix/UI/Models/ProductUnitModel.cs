/*
 * Plain data holder with two decimal values, three long codes and a flag, and no logic.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class ProductUnitModel
{
    public decimal ZaribTabdil { get; set; }
    public decimal Zarib_User { get; set; }
    public long CodeBaseUnit { get; set; }
    public long CodeUnit { get; set; }
    public long CodeKala { get; set; }
    public bool CanChangeZarib { get; set; }
}
