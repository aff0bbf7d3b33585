using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Dtos;

namespace RENNOTIA.Valtelix.Domain.Entities.Store;

/// <summary>
/// A unit of measure, stored in Kala_Unit. Summary is kept in column Tozihat and the tax
/// equivalent in column TaxEquivalent.
/// </summary>
[Table("Kala_Unit")]
public class Unit
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Summary { get; set; }
    public int DecimalCount { get; set; }
    public int? TaxEquivalentCode { get; set; }

    public Unit()
    {
    }

    /// <summary>
    /// A missing code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public Unit(UnitParamDto unit)
    {
        Code = unit.Code ?? 0;
        Name = unit.Name;
        Summary = unit.Summary;
        DecimalCount = unit.DecimalCount;
        TaxEquivalentCode = unit.TaxEquivalentCode;
    }
}
