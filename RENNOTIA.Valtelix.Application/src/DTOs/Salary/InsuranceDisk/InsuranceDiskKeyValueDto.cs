/*
 * Holds the same DSKWOR result set as InsuranceDiskDto, but gives DSKKAR as a result set of key,
 * value and caption rows.
 */
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;

public sealed class InsuranceDiskKeyValueDto
{
    public ResultSet<DSKWORDto> DSKWOR { get; set; }

    public ResultSet<DSKKARKeyValueDto> DSKKAR { get; set; }
}
