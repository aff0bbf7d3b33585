/*
 * Input for a loan type, carrying only its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;

public class LoanTypeParamDto
{
    public string Name { get; set; }
}
