/*
 * Holds two fiscal year names, Name1 and Name2, and nothing else.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;

public class FiscalYearGapDto
{
    public string Name1 { get; set; }

    public string Name2 { get; set; }
}
