namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

/// <summary>
/// A menu summary row that pairs the price list type code with its name. Name and PriceListTypeName
/// are typed non-null but start as null.
/// </summary>
public class MenuHeaderDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public short PriceListTypeCode { get; set; }
    public string PriceListTypeName { get; set; } = null!;
    public string? Summary { get; set; }
    public bool IsActive { get; set; }
}
