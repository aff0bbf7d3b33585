/*
 * Fiscal year pick-list entry: short code, name, and range as local date strings; sealed.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;

public sealed class FiscalYearItemDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
}
