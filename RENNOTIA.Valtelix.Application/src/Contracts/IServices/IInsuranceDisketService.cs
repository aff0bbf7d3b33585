/*
 * Converts between InsuranceDiskDto and DBF files: CreateDbf writes one from the data, and ReadDbf
 * parses one at a path.
 */
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface IInsuranceDisketService
{
    BaseCommandResponse<string> CreateDbf(InsuranceDiskDto dskData);
    BaseCommandResponse<InsuranceDiskDto> ReadDbf(string path);
}
