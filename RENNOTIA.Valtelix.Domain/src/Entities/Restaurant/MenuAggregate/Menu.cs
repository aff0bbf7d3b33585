using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuAggregate;

/// <summary>
/// A restaurant menu, stored in Res_Menu, priced from one price list type. Its categories are
/// Menu_MenuCategory rows.
/// </summary>
[Table("Res_Menu")]
public class Menu
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public short PriceListTypeCode { get; set; }
    public bool IsActive { get; set; }
    public string? Summary { get; set; }

    public Menu()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public Menu(string name, short priceListTypeCode, bool isActive, string? summary, short? code = null)
    {
        Name = name;
        PriceListTypeCode = priceListTypeCode;
        IsActive = isActive;
        Summary = summary;
        Code = code ?? 0;
    }
}
