using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store;

/// <summary>
/// A product group, stored in Kala_Grp. Groups form a tree through ParentCode; a null ParentCode
/// is a top-level group.
/// </summary>
[Table("Kala_Grp")]
public class Kala_Grp
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public long? ParentCode { get; set; }
    public string? Id { get; set; }
    public bool IsServices { get; set; }
}
