/*
 * Short personnel row: code, equivalent code, name, wage ruling code and start date as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;

public sealed class PersonnelItemDto
{
    public long Code { get; set; }

    public string EquivalentCode { get; set; }
    public string Name { get; set; }
    public long WageRulingCode { get; set; }

    public string StartDateLocal { get; set; }
}
