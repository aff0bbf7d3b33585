/*
 * Carries a single decimal amount.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;

public sealed class PersonnelPerformanceActionDto
{
    public decimal Amount { get; set; }
}
