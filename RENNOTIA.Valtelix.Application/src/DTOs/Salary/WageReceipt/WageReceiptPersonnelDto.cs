/*
 * Personnel and employment details used with wage receipts for one YearMonth. They cover identity
 * and contact fields, contract, education and insurance data, and pay figures. Dates are kept as
 * local-format strings, so they sort and compare as text, not as dates.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;

public sealed class WageReceiptPersonnelDto
{
    public string MobileNo { get; set; }

    public string ContractTypeName { get; set; }

    public long ContractTypeCode { get; set; }

    /// <summary>
    /// ContractTypeTaxEquivalentCode is a byte while EducationTypeTaxEquivalentCode is an int, and
    /// each sits beside its own code and name.
    /// </summary>
    public byte ContractTypeTaxEquivalentCode { get; set; }

    public string ServiceLocationCityName { get; set; }

    public byte ServiceLocationState { get; set; }

    public string ServiceLocationStateName { get; set; }

    public int YearMonth { get; set; }

    public int Nationality { get; set; }

    public int DataType { get; set; }

    public string NationalCode { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public string Country { get; set; }

    public string EducationTypeName { get; set; }

    public long EducationTypeCode { get; set; }

    public int EducationTypeTaxEquivalentCode { get; set; }

    public string OrganizationalPositionName { get; set; }

    /// <summary>
    /// InsuranceType, PersonnelStateCode and RulingTypeCode are nullable and may be absent.
    /// </summary>
    public byte? InsuranceType { get; set; }

    public string InsuranceNumber { get; set; }

    public string PostalCode { get; set; }

    public string Address { get; set; }

    public string StartDateLocal { get; set; }

    public string EndDateLocal { get; set; }

    public int? PersonnelStateCode { get; set; }

    public string FatherName { get; set; }

    public string BirthCertificateNumber { get; set; }

    public string BirthCertificatePlace { get; set; }

    public string BirthDateLocal { get; set; }

    public string PersonnelStartDateLocal { get; set; }

    public string PersonnelEndDateLocal { get; set; }

    public string InsuranceJobName { get; set; }

    public string InsuranceJobCode { get; set; }

    public int PersonnelGender { get; set; }

    public long TotalInsuranceAssignedAmount { get; set; }

    public long TotalIncAmount { get; set; }

    public long InsureAmountPer { get; set; }

    public int QtyDayWork { get; set; }

    public long WorkshopCode { get; set; }

    public long MonthlyAmount { get; set; }

    public long DailyAmount { get; set; }

    public string EmailAddress { get; set; }

    public int? RulingTypeCode { get; set; }

    /// <summary>
    /// BaseYearsAmount is a float, unlike the long amounts around it, so it keeps only about seven
    /// significant digits; for example, 123456789 is stored as 123456792.
    /// </summary>
    public float BaseYearsAmount { get; set; }

    public long MarriageAmount { get; set; }

    /// <summary>
    /// BaseYearsAmountDay is a separate long, and nothing here derives it from BaseYearsAmount.
    /// </summary>
    public long BaseYearsAmountDay { get; set; }
}
