/*
 * Insurance job as returned, with an int code, a name and a nullable insurance code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;

public sealed class InsuranceJobDto
{
    public int Code { get; set; }
    public string Name { get; set; }
    public string? InsuranceCode { get; set; }
}
