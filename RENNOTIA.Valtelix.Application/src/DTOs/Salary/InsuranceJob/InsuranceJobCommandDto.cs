/*
 * Input for an insurance job: insurance code and name, both strings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;

public class InsuranceJobCommandDto
{
    public string InsuranceCode { get; set; }

    public string Name { get; set; }
}
