/*
 * Contract type as returned: code, name, an hourly flag, and an optional byte tax equivalent with
 * its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;

public sealed class ContractTypeDto
{
    public int Code { get; set; }

    public string Name { get; set; }

    public bool IsHour { get; set; }

    public byte? TaxEquivalentCode { get; set; }

    public string? TaxEquivalentName { get; set; }
}
