/*
 * Input for an education type: optional name and an int tax equivalent code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;

public class EducationTypeParamDto
{
    public string? Name { get; set; }

    public int TaxEquivalentCode { get; set; }
}
