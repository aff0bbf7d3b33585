/*
 * Carries one wage ruling as it is read back, where most coded fields are paired with a name
 * string, next to personnel identity details and the money parts of the ruling. The allowance
 * amounts are decimal, and the dates are strings with a Local suffix rather than DateTime. The
 * class does no parsing, checking or totalling of its own.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;

public sealed class WageRulingDto
{
    public long Code { get; set; }
    public long PersonnelCode { get; set; }
    public string PersonnelName { get; set; }
    public string GenderName { get; set; }
    public int ContractCode { get; set; }
    public string ContractName { get; set; }
    public string RulingNumber { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public string RegDateLocal { get; set; }
    public byte MaritalStatus { get; set; }
    public short EducationTypeCode { get; set; }
    public string EducationTypeName { get; set; }
    /// <summary>
    /// Nullable here, unlike the non-null int in WageRulingParamDto, so a ruling that is read back
    /// can carry no position.
    /// </summary>
    public int? OrganizationalPositionCode { get; set; }
    public string OrganizationalPositionName { get; set; }
    public int InsuranceJobCode { get; set; }
    public string InsuranceJobName { get; set; }
    public byte ChildrenCount { get; set; }
    public long WorkshopCode { get; set; }
    public string WorkshopName { get; set; }
    public long? TreatyRowCode { get; set; }
    public string TreatyRowName { get; set; }
    /// <summary>
    /// Both ProjectAccountCode and ProjectAccountId are present here, while the param DTO sends
    /// only ProjectAccountId.
    /// </summary>
    public long? ProjectAccountCode { get; set; }
    public long? ProjectAccountId { get; set; }
    public string ProjectAccountName { get; set; }
    public long ServiceLocationCode { get; set; }
    public string ServiceLocationName { get; set; }
    public string Summary { get; set; }
    public int EmploymentTypeCode { get; set; }
    public string EmploymentTypeName { get; set; }
    public string FieldOfStudy { get; set; }
    /// <summary>
    /// HousingState, TransportState and InsuranceType are nullable bytes, each followed by its name
    /// string; in the param DTO, InsuranceType is a non-null byte.
    /// </summary>
    public byte? HousingState { get; set; }
    public string HousingStateName { get; set; }
    public byte? TransportState { get; set; }
    public string TransportStateName { get; set; }
    public byte? InsuranceType { get; set; }
    public string InsuranceTypeName { get; set; }
    public decimal BaseAmount { get; set; }
    public decimal BaseYearsAmount { get; set; }
    public decimal ChildrensAmount { get; set; }
    public decimal MarriageAmount { get; set; }
    public decimal CouponAmount { get; set; }
    public decimal HousingAmount { get; set; }
    public decimal TransferAmount { get; set; }
    public decimal BadWeatherAmount { get; set; }
    public decimal WorkPlaceExtAmount { get; set; }
    public decimal BadWorkConditionAmount { get; set; }
    public decimal AbsorbAmount { get; set; }
    public decimal AmountHour { get; set; }
    /// <summary>
    /// Eight numbered extra amount slots, matched by the same eight names in WageRulingParamDto.
    /// </summary>
    public decimal EtcExtAmount1 { get; set; }
    public decimal EtcExtAmount2 { get; set; }
    public decimal EtcExtAmount3 { get; set; }
    public decimal EtcExtAmount4 { get; set; }
    public decimal EtcExtAmount5 { get; set; }
    public decimal EtcExtAmount6 { get; set; }
    public decimal EtcExtAmount7 { get; set; }
    public decimal EtcExtAmount8 { get; set; }
    public string NationalCode { get; set; }
    public string BirthDate { get; set; }
    public string BirthPlace { get; set; }
    public string FatherName { get; set; }
    public string BirthCertificateNumber { get; set; }
    public string BirthCertificatePlace { get; set; }
    public string PersonnelNumber { get; set; }
    /// <summary>
    /// SumRuling is stored, not computed: nothing in this class adds up the amount fields above.
    /// </summary>
    public decimal SumRuling { get; set; }
    public byte ExemptionTypeCode { get; set; }
    public byte CategoryCode { get; set; }
    public byte ExceptionTypeCode { get; set; }
    /// <summary>
    /// These three are long here but decimal in WageRulingParamDto, so copying from it needs an
    /// explicit cast that drops any fraction; for example, 1500.75 becomes 1500.
    /// </summary>
    public long TuitionAmount { get; set; }
    public long StandByAmount { get; set; }
    public long EffortAmount { get; set; }
}
