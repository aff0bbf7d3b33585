/*
 * Education type with a nullable name and an int tax equivalent code with its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;

public sealed class EducationTypeDto
{
    public short Code { get; set; }

    public string? Name { get; set; }

    public int TaxEquivalentCode { get; set; }

    public string? TaxEquivalentName { get; set; }
}
