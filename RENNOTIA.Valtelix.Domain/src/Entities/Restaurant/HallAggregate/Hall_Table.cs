using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

/// <summary>
/// A table in a hall's plan, stored in Res_Hall_Table: its shape, direction, chair count and
/// position (X, Y) on the plan.
/// </summary>
[Table("Res_Hall_Table")]
public class Hall_Table
{
    public short Code { get; set; }
    public short HallCode { get; set; }
    public string Name { get; set; } = null!;
    public byte Shape { get; set; }
    public bool IsVertical { get; set; }
    public byte ChairCount { get; set; }
    public int X { get; set; }
    public int Y { get; set; }

    public Hall_Table()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public Hall_Table(short hallCode, string name, byte shape, bool isVertical, byte chairCount, int x, int y, short? code = null)
    {
        HallCode = hallCode;
        Name = name;
        Shape = shape;
        IsVertical = isVertical;
        ChairCount = chairCount;
        X = x;
        Y = y;
        Code = code ?? 0;
    }
}
