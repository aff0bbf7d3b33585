/*
 * Holds one priced choice of a modifier, keyed by its own code and by the code of the modifier it
 * belongs to.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;

/// <summary>
/// One choice of a modifier, stored in Sl_ModifierDetail. Choices added through the modifier are
/// active.
/// </summary>
[Table("Sl_ModifierDetail")]
public class ModifierDetail
{
    public short Code { get; set; }
    public short ModifierCode { get; set; }
    public string Name { get; set; } = null!;
    public decimal Price { get; set; }
    public bool IsDefault { get; set; }
    public string? Summary { get; set; }
    public bool IsActive { get; set; } = true;

    public ModifierDetail()
    {
    }

    public ModifierDetail(string name, decimal price, bool isDefault, string? summary, short modifierCode, short? code = null)
    {
        Name = name;
        Price = price;
        IsDefault = isDefault;
        Summary = summary;
        // When added through ModifierHeader.AddDetail, this is the header's Code at that moment,
        // so choices of a header still coded 0 also carry 0 here.
        ModifierCode = modifierCode;
        Code = code ?? 0;
    }
}
