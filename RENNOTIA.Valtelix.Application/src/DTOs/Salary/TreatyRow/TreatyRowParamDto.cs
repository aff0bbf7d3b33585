/*
 * Input for a treaty row, in which the insurance detail account id may be null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;

public class TreatyRowParamDto
{
    public long Code { get; set; }

    public string Name { get; set; }

    public long? InsuranceDetailAccountId { get; set; }
}
