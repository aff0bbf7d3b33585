/*
 * Per-person data for a tax disk: identity and birth details, education, insurance and exemption
 * codes with names, citizenship and residence country codes, postal code and address, category,
 * position, employment type, and start, end and retirement dates as strings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;

public class PersonnelTaxDiskDto
{
    /// <summary>
    /// Nationality and the two country codes are ints with no name beside them, while the category,
    /// employment, exemption, insurance and education codes each carry a nullable name.
    /// </summary>
    public int Nationality { get; set; }

    public string NationalCode { get; set; }

    public string? FirstName { get; set; }

    public string? LastName { get; set; }

    public string? FatherName { get; set; }

    public string BirthDate { get; set; }

    public string BirthCertificateNumber { get; set; }

    public string BirthPlace { get; set; }

    public int EducationTypeTaxEquivalentCode { get; set; }

    public string? EducationTypeName { get; set; }

    /// <summary>
    /// InsuranceType is a byte, unlike the other type codes here, which are ints.
    /// </summary>
    public byte InsuranceType { get; set; }

    public string? InsuranceTypeName { get; set; }

    public string InsuranceNumber { get; set; }

    public string? InsuranceName { get; set; }

    public int ExemptionTypeCode { get; set; }

    public string? ExemptionTypeName { get; set; }

    public int CitizenshipCountryCode { get; set; }

    public int ResidenceCountryCode { get; set; }



    public string? PostalCode { get; set; }

    public string? Address { get; set; }

    public int CategoryCode { get; set; }

    public string? CategoryName { get; set; }

    public string OrganizationalPositionName { get; set; }

    public int EmploymentTypeCode { get; set; }

    public string? EmploymentTypeName { get; set; }

    public string StartDate { get; set; }

    public string EndDate { get; set; }

    public string RetirementDate { get; set; }
}
