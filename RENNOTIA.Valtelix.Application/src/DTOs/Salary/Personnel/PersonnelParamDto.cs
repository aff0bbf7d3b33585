/*
 * Input for creating or editing personnel. It holds fewer fields than PersonnelDto, with no code,
 * birth date, registration date, national code, contact or name fields.
 */
using RENNOTIA.Valtelix.Application.Enums.Salary;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;

public class PersonnelParamDto
{
    #region قسمت اجباری
    public long CorrespondentCode { get; set; }
    public string? FatherName { get; set; }

    public string? BirthCertificatePlace { get; set; }

    public string? BirthCertificateNumber { get; set; }

    /// <summary>
    /// With System.Text.Json this enum is written as its member name, and names are accepted when
    /// read.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public MaritalStatus MaritalStatus { get; set; }

    public string? BirthPlace { get; set; }

    public string? InsuranceNumber { get; set; }

    public string? Summary { get; set; }

    /// <summary>
    /// Gender is nullable here, so an omitted value stays null instead of becoming 0.
    /// </summary>
    public int? Gender { get; set; }

    public string? PersonnelNumber { get; set; }

    public int? Status { get; set; }

    public string? StartDateLocal { get; set; }

    public string? EndDateLocal { get; set; }
    #endregion

    #region قسمت اختیاری
    public string? AccountNumber { get; set; }

    public int? BankCode { get; set; }

    public string? EquivalentCode { get; set; }

    public bool IncludeInTaxDisk { get; set; }

    #endregion
}
