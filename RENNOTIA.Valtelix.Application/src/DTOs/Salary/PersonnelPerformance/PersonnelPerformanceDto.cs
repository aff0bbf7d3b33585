
/*
 * One performance entry: person, workshop and optional treaty row with their names, a short type
 * with its name, the year-month, and optional minute, hour, day and amount values.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;

public sealed class PersonnelPerformanceDto
{
    public long Code { get; set; }
    public long PersonnelCode { get; set; }
    /// <summary>
    /// EquivalentCode is a long here but a string on PersonnelDto and PersonnelItemDto.
    /// </summary>
    public long EquivalentCode { get; set; }
    public string? PersonnelName { get; set; }
    public long WorkshopCode { get; set; }
    public string? WorkshopName { get; set; }
    public long? TreatyRowCode { get; set; }
    public string? TreatyRowName { get; set; }
    public short Type { get; set; }
    public string? TypeName { get; set; }
    public int YearMonth { get; set; }
    public short? Minute { get; set; }
    public short? Hour { get; set; }
    public short? Day { get; set; }
    public decimal? Amount { get; set; }
}
