/*
 * Input for a performance entry: the same codes and quantities as PersonnelPerformanceDto, without
 * its Code, equivalent code or display names.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;

public class PersonnelPerformanceParamDto
{
    public long PersonnelCode { get; set; }
    public long WorkshopCode { get; set; }
    public long? TreatyRowCode { get; set; }
    public int YearMonth { get; set; }
    public short Type { get; set; }
    public short? Minute { get; set; }
    public short? Hour { get; set; }
    public short? Day { get; set; }
    public decimal? Amount { get; set; }
}
