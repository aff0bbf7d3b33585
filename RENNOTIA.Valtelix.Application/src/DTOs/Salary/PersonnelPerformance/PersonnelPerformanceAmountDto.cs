/*
 * Decimal amount for one person, with the person's code and optional name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;

public sealed class PersonnelPerformanceAmountDto
{
    public decimal Amount { get; set; }
    public long PersonnelCode { get; set; }
    public string? PersonnelName { get; set; }
}
