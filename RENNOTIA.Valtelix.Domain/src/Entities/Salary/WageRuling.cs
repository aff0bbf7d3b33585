/*
 * Holds one wage ruling: the person, the dates it covers, the job, education, workplace and
 * contract codes, the housing, transport and insurance states, and the fixed amounts from base pay
 * through eight extra slots. The constructor copies every argument without checks or calculation.
 * No amount is derived from another, so any totals are left to the code that reads the ruling.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A wage ruling (the pay order of a person for a span of dates), stored in Hd_WageRuling,
    /// with the person's status, the codes it refers to and every fixed amount of the ruling.
    /// </summary>
    [Table("Hd_WageRuling")]
    public class WageRuling
    {
        /// <summary>
        /// regDateLocal is the date the ruling is written; code is zero for a new ruling, which
        /// the repository then numbers. An update passes no personnel, since the person of a
        /// ruling does not change.
        /// </summary>
        public WageRuling(string regDateLocal,
            string rulingNumber,
            string fromDateLocal,
            string toDateLocal,
            byte maritalStatus,
            short educationTypeCode,
            int organizationalPositionCode,
            int insuranceJobCode,
            byte childrenCount,
            long workshopCode,
            long serviceLocationCode,
            string summary,
            int employmentTypeCode,
            string fieldOfStudy,
            byte? housingState,
            byte? transportState,
            byte insuranceType,
            decimal baseAmount,
            decimal baseYearsAmount,
            decimal childrensAmount,
            decimal marriageAmount,
            decimal couponAmount,
            decimal housingAmount,
            decimal transferAmount,
            decimal badWeatherAmount,
            decimal workPlaceExtAmount,
            decimal badWorkConditionAmount,
            decimal absorbAmount,
            decimal etcExtAmount1,
            decimal etcExtAmount2,
            decimal etcExtAmount3,
            decimal etcExtAmount4,
            decimal etcExtAmount5,
            decimal etcExtAmount6,
            decimal etcExtAmount7,
            decimal etcExtAmount8,
            decimal amountHour,
            decimal tuitionAmount,
            decimal standByAmount,
            decimal effortAmount,
            int contractCode,
            long? treatyRowCode,
            long? projectCode,
            byte exemptionTypeCode,
            byte categoryCode,
            byte exceptionTypeCode,
            long? personnelCode,
            long code = 0)
        {
            // The assignments follow the parameter order. Only code has a default, so every amount
            // must be given even when it is zero.
            RegDateLocal = regDateLocal;
            RulingNumber = rulingNumber;
            FromDateLocal = fromDateLocal;
            ToDateLocal = toDateLocal;
            MaritalStatus = maritalStatus;
            EducationTypeCode = educationTypeCode;
            OrganizationalPositionCode = organizationalPositionCode;
            InsuranceJobCode = insuranceJobCode;
            ChildrenCount = childrenCount;
            WorkshopCode = workshopCode;
            ServiceLocationCode = serviceLocationCode;
            Summary = summary;
            EmploymentTypeCode = employmentTypeCode;
            FieldOfStudy = fieldOfStudy;
            HousingState = housingState;
            TransportState = transportState;
            InsuranceType = insuranceType;
            BaseAmount = baseAmount;
            BaseYearsAmount = baseYearsAmount;
            ChildrensAmount = childrensAmount;
            MarriageAmount = marriageAmount;
            CouponAmount = couponAmount;
            HousingAmount = housingAmount;
            TransferAmount = transferAmount;
            BadWeatherAmount = badWeatherAmount;
            WorkPlaceExtAmount = workPlaceExtAmount;
            BadWorkConditionAmount = badWorkConditionAmount;
            AbsorbAmount = absorbAmount;
            EtcExtAmount1 = etcExtAmount1;
            EtcExtAmount2 = etcExtAmount2;
            EtcExtAmount3 = etcExtAmount3;
            EtcExtAmount4 = etcExtAmount4;
            EtcExtAmount5 = etcExtAmount5;
            EtcExtAmount6 = etcExtAmount6;
            EtcExtAmount7 = etcExtAmount7;
            EtcExtAmount8 = etcExtAmount8;
            AmountHour = amountHour;
            TuitionAmount = tuitionAmount;
            StandByAmount = standByAmount;
            EffortAmount = effortAmount;
            ContractCode = contractCode;
            TreatyRowCode = treatyRowCode;
            ProjectCode = projectCode;
            ExemptionTypeCode = exemptionTypeCode;
            CategoryCode = categoryCode;
            ExceptionTypeCode = exceptionTypeCode;
            // A null argument is kept as null, so a ruling built with no personnel code leaves
            // PersonnelCode empty instead of setting it to zero.
            PersonnelCode = personnelCode;
            // When only the first 47 arguments are passed, this assigns the default and Code is 0.
            Code = code;
        }

        /// <summary>
        /// A long with a public setter, so it can be assigned after construction once a number is
        /// known.
        /// </summary>
        public long Code { get; set; }

        /// <summary>
        /// Written on insert only.
        /// </summary>
        public string RegDateLocal { get; set; }

        /// <summary>
        /// Nullable, unlike the other codes of the ruling, so it is the one link that may be
        /// absent.
        /// </summary>
        public long? PersonnelCode { get; set; }
        public string RulingNumber { get; set; }
        /// <summary>
        /// The dates are strings. Nothing checks their format or that ToDateLocal is not before
        /// FromDateLocal.
        /// </summary>
        public string FromDateLocal { get; set; }
        public string ToDateLocal { get; set; }
        /// <summary>
        /// MaritalStatus here and ChildrenCount below are stored on the ruling itself. They keep
        /// the values given when the ruling was built, independent of the MaritalStatus held on
        /// Personnel.
        /// </summary>
        public byte MaritalStatus { get; set; }
        public short EducationTypeCode { get; set; }
        public int OrganizationalPositionCode { get; set; }
        public int InsuranceJobCode { get; set; }
        /// <summary>
        /// A byte, so it holds 0 to 255. ChildrensAmount below is a separate amount and is not
        /// computed from this count.
        /// </summary>
        public byte ChildrenCount { get; set; }
        public long WorkshopCode { get; set; }
        public long ServiceLocationCode { get; set; }
        public string Summary { get; set; }
        public int EmploymentTypeCode { get; set; }
        public string FieldOfStudy { get; set; }
        /// <summary>
        /// HousingState and TransportState are nullable bytes, unlike InsuranceType, so only these
        /// two may be left unset.
        /// </summary>
        public byte? HousingState { get; set; }
        public byte? TransportState { get; set; }
        public byte InsuranceType { get; set; }
        /// <summary>
        /// All amounts are non-nullable decimals, so an amount that does not apply must be given as
        /// 0.
        /// </summary>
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
        /// <summary>
        /// These are eight extra-amount slots with no meaning fixed here; each is independent and
        /// may be 0.
        /// </summary>
        public decimal EtcExtAmount1 { get; set; }
        public decimal EtcExtAmount2 { get; set; }
        public decimal EtcExtAmount3 { get; set; }
        public decimal EtcExtAmount4 { get; set; }
        public decimal EtcExtAmount5 { get; set; }
        public decimal EtcExtAmount6 { get; set; }
        public decimal EtcExtAmount7 { get; set; }
        public decimal EtcExtAmount8 { get; set; }
        public decimal AmountHour { get; set; }
        public decimal TuitionAmount { get; set; }
        public decimal StandByAmount { get; set; }
        public decimal EffortAmount { get; set; }
        /// <summary>
        /// ContractCode is required, while TreatyRowCode and ProjectCode may be null.
        /// </summary>
        public int ContractCode { get; set; }
        public long? TreatyRowCode { get; set; }
        public long? ProjectCode { get; set; }
        /// <summary>
        /// Three byte codes, each 0 to 255, whose values are not defined here.
        /// </summary>
        public byte ExemptionTypeCode { get; set; }
        public byte CategoryCode { get; set; }
        public byte ExceptionTypeCode { get; set; }
    }
}
