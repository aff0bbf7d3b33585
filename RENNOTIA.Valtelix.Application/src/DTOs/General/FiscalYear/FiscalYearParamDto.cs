/*
 * Fiscal year input with code, name, range as local date strings and an active flag; nothing here
 * checks the order of the range.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;

public class FiscalYearParamDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public string FromDateLocal { get; set; } = null!;
    public string ToDateLocal { get; set; } = null!;
    public bool IsActive { get; set; }
}
