/*
 * Input for a contract type: name, hourly flag and optional tax equivalent code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;

public class ContractTypeParamDto
{
    public string Name { get; set; }

    public bool IsHour { get; set; }

    public byte? TaxEquivalentCode { get; set; }
}
