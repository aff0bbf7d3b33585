/*
 * Fiscal year with a short code, name, active and current flags, and its range as DateTime values
 * plus local date strings; nullable checks are off.
 */
using RENNOTIA.Shared.Common.Models;

#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;

public sealed class FiscalYearDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public bool IsCurrent { get; set; }
}
