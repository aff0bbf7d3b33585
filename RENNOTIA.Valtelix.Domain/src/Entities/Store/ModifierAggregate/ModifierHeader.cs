using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;

/// <summary>
/// A modifier (a set of choices offered with a product), stored in Sl_ModifierHeader; its choices
/// are the Details, stored in Sl_ModifierDetail.
/// </summary>
[Table("Sl_ModifierHeader")]
public class ModifierHeader
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public bool IsAutoOpening { get; set; }
    public bool IsMultipleSelectable { get; set; }
    public string? Summary { get; set; }
    public byte? MinSelectCount { get; set; }
    public byte? MaxSelectCount { get; set; }
    public List<ModifierDetail> Details { get; set; } = [];

    public ModifierHeader()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public ModifierHeader(string name, bool isAutoOpening, bool isMultipleSelectable, string? summary,
        byte? minSelectCount, byte? maxSelectCount, short? code = null)
    {
        Name = name;
        IsAutoOpening = isAutoOpening;
        IsMultipleSelectable = isMultipleSelectable;
        Summary = summary;
        MinSelectCount = minSelectCount;
        MaxSelectCount = maxSelectCount;
        Code = code ?? 0;
    }

    /// <summary>
    /// Adds a choice. A choice without a code (or with 0) is new; one with a code is an existing
    /// choice to update.
    /// </summary>
    public void AddDetail(string name, decimal price, bool isDefault, string? summary, short? code = null)
    {
        Details.Add(new ModifierDetail(name, price, isDefault, summary, Code, code));
    }
}
