/*
 * Declares two workshop shapes. WorkshopParamDto holds the codes a caller supplies, and
 * WorkshopDto repeats them and adds the name of each account and of the correspondent. The
 * insurance and tax subsidiary account codes are required longs, while the detail account codes
 * are nullable.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;

public class WorkshopParamDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public string Tel { get; set; }
    public string InsuranceBranchCode { get; set; }
    public long InsuranceSubsidiaryAccountCode { get; set; }
    /// <summary>
    /// Null means no insurance detail account is set; the subsidiary code above cannot be null and
    /// defaults to 0.
    /// </summary>
    public long? InsuranceDetailAccountCode { get; set; }
    public long TaxSubsidiaryAccountCode { get; set; }
    public long? TaxDetailAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public string Summary { get; set; }
    public long CorrespondentCode { get; set; }
}

public sealed class WorkshopDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    /// <summary>
    /// CityCode exists only on the read shape; WorkshopParamDto has no city field.
    /// </summary>
    public int? CityCode { get; set; }
    public string Tel { get; set; }
    public string InsuranceBranchCode { get; set; }
    public long InsuranceSubsidiaryAccountCode { get; set; }
    public string InsuranceSubsidiaryAccountName { get; set; }
    public long? InsuranceDetailAccountCode { get; set; }
    public string InsuranceDetailAccountName { get; set; }
    public long TaxSubsidiaryAccountCode { get; set; }
    public string TaxSubsidiaryAccountName { get; set; }
    public long? TaxDetailAccountCode { get; set; }
    public string TaxDetailAccountName { get; set; }
    public long? DetailAccountCode { get; set; }
    public string DetailAccountName { get; set; }
    public string Summary { get; set; }
    public long CorrespondentCode { get; set; }
    public string CorrespondentName { get; set; }
}
