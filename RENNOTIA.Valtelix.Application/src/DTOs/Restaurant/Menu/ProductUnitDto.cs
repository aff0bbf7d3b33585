namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// Pairs a unit code with a DecimalCount. Both product DTOs that have a Units property hold lists
/// of this type.
/// </summary>
public class ProductUnitDto
{
    public long Code { get; set; }
    public short DecimalCount { get; set; }
}
