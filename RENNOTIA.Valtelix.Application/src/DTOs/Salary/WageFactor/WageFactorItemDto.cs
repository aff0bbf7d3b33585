/*
 * Reduced wage factor holding the code, names, type, the nullable IsDec and the four unit flags of
 * the full definition.
 */
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;

public sealed class WageFactorItemDto
{
    public short Code { get; set; }

    public string Name { get; set; }

    public string LatinName { get; set; }

    public bool? IsDec { get; set; }

    public WageFactorType Type { get; set; }

    public bool IsDay { get; set; }

    public bool IsHour { get; set; }

    public bool IsMinute { get; set; }

    public bool IsAmount { get; set; }
}
