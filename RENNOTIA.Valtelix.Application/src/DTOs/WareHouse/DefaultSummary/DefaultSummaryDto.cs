/*
 * Holds a code, a name and a general flag for one summary entry.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.DefaultSummary;

public class DefaultSummaryDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public bool IsGeneral { get; set; }
}
