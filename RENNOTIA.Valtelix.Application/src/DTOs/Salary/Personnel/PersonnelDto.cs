/*
 * Personnel record as returned: identity and birth certificate details, marital status, gender
 * with its display name, status, personnel number, and start and end dates as text. It also holds
 * bank, contact and name fields and a flag for inclusion in the tax disk.
 */
using RENNOTIA.Valtelix.Application.Enums.Salary;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;

public sealed class PersonnelDto
{
    public long Code { get; set; }
    #region قسمت اجباری
    public long CorrespondentCode { get; set; }

    public string? FatherName { get; set; }

    public string? BirthCertificatePlace { get; set; }

    public string? BirthCertificateNumber { get; set; }

    /// <summary>
    /// This property has no converter attribute, unlike MaritalStatus on PersonnelParamDto, which
    /// carries JsonStringEnumConverter.
    /// </summary>
    public MaritalStatus MaritalStatus { get; set; }

    public string? BirthPlace { get; set; }

    public string? BirthDateLocal { get; set; }

    public string? InsuranceNumber { get; set; }

    public string? Summary { get; set; }

    /// <summary>
    /// Gender is a plain int here but nullable on PersonnelParamDto.
    /// </summary>
    public int Gender { get; set; }

    public string? GenderName { get; set; }

    public string? PersonnelNumber { get; set; }

    public int? Status { get; set; }

    public string? StartDateLocal { get; set; }

    public string? EndDateLocal { get; set; }
    #endregion

    #region قسمت اختیاری
    public string? AccountNumber { get; set; }

    public int? BankCode { get; set; }

    public string? EquivalentCode { get; set; }

    public string? RegDateLocal { get; set; }

    public string? NationalCode { get; set; }

    public string? MobileNo { get; set; }

    public string? Tel { get; set; }

    public string? Email { get; set; }

    public string? PostalCode { get; set; }

    /// <summary>
    /// Name, FirstName and LastName are separate nullable strings; this class does not build one
    /// from the others.
    /// </summary>
    public string? Name { get; set; }

    public string? FirstName { get; set; }

    public string? LastName { get; set; }

    public bool IncludeInTaxDisk { get; set; }
    #endregion
}
