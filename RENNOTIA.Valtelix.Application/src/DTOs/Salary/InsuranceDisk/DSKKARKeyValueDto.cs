
/*
 * A key, value and caption triple, used as the row type of InsuranceDiskKeyValueDto.DSKKAR.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceDisk;

public sealed class DSKKARKeyValueDto
{
    public string Key { get; set; }

    public string Value { get; set; }

    public string Caption { get; set; }
}
