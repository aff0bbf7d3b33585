/*
 * Carries wage ruling values sent in as parameters. It holds codes only, without the name strings,
 * the personnel identity fields or the Code and PersonnelCode that WageRulingDto carries.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;

public class WageRulingParamDto
{
    public int ContractCode { get; set; }
    public string RulingNumber { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public byte MaritalStatus { get; set; }
    public short EducationTypeCode { get; set; }
    /// <summary>
    /// Non-nullable, so a position that is not set arrives as 0 rather than as null.
    /// </summary>
    public int OrganizationalPositionCode { get; set; }
    public byte CategoryCode { get; set; }
    public byte ExemptionTypeCode { get; set; }
    public int InsuranceJobCode { get; set; }
    public byte ChildrenCount { get; set; }
    public long WorkshopCode { get; set; }
    public long? TreatyRowCode { get; set; }
    /// <summary>
    /// Only the project account Id is taken here; WageRulingDto also returns a project account code
    /// and name.
    /// </summary>
    public long? ProjectAccountId { get; set; }
    public long ServiceLocationCode { get; set; }
    public string Summary { get; set; }
    public int EmploymentTypeCode { get; set; }
    public string FieldOfStudy { get; set; }
    /// <summary>
    /// Housing and transport states may be null, but InsuranceType cannot be and defaults to 0 when
    /// it is not set.
    /// </summary>
    public byte? HousingState { get; set; }
    public byte? TransportState { get; set; }
    public byte InsuranceType { get; set; }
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
    public decimal EtcExtAmount1 { get; set; }
    public decimal EtcExtAmount2 { get; set; }
    public decimal EtcExtAmount3 { get; set; }
    public decimal EtcExtAmount4 { get; set; }
    public decimal EtcExtAmount5 { get; set; }
    public decimal EtcExtAmount6 { get; set; }
    public decimal EtcExtAmount7 { get; set; }
    public decimal EtcExtAmount8 { get; set; }
    /// <summary>
    /// Decimal here, whereas WageRulingDto holds these three amounts as long.
    /// </summary>
    public decimal TuitionAmount { get; set; }
    public decimal StandByAmount { get; set; }
    public decimal EffortAmount { get; set; }
    public byte ExceptionTypeCode { get; set; }
}
