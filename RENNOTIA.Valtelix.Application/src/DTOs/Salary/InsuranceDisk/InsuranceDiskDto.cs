/*
 * Holds a result set of DSKWORDto rows and a single DSKKARDto object.
 */
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;

public sealed class InsuranceDiskDto
{
    public ResultSet<DSKWORDto> DSKWOR { get; set; }

    public DSKKARDto DSKKAR { get; set; }
}
