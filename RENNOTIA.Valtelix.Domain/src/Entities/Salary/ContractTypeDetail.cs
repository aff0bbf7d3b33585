/*
 * Carries one set of payroll rates for a contract type over the span from StartYearMonth to
 * EndYearMonth. Each rate is held as a nullable divisor and multiplier pair, alongside the
 * insurance coefficients, the caps and the tax settings, so a value left unset stays null instead
 * of becoming zero. The constructor only copies its arguments, and Code is the one value it
 * adjusts.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// The rates of a contract type for a span of year-months, stored in HD_InsurRates: work hours,
    /// overtime, shift, holiday, absence and Friday work rates, insurance coefficients and tax
    /// rules. A missing code is stored as zero so the repository generates the next one.
    /// </summary>
    [Table("HD_InsurRates")]
    public class ContractTypeDetail
    {
        /// <summary>
        /// Takes the code last and nullable. Nothing ties startYearMonth to endYearMonth, so a
        /// start after the end is accepted as given.
        /// </summary>
        public ContractTypeDetail(int startYearMonth, int endYearMonth, decimal? qtyHour, byte? qtyChild,
            bool premiumTaxExemption, int? exemptionPart, int? exemptionTotal,
            decimal? extWorkDividedBy, decimal? shiftWorkDividedBy, decimal? holidayWorkDividedBy,
            decimal? absenceDividedBy, decimal? fridayWorkDividedBy,
            decimal? extWorkMultipliedBy, decimal? shiftWorkMultipliedBy, decimal? holidayWorkMultipliedBy,
            decimal? absenceMultipliedBy, decimal? fridayWorkMultipliedBy,
            decimal? personnelInsuranceCoefficient, decimal? employerInsuranceCoefficient,
            decimal? unemploymentInsuranceCoefficient, decimal? maxDailyInsuranceAmount,
            decimal? maxNewYearRewardAmount, decimal? taxPercentOfTotal, int? taxCalculationMethod,
            int contractTypeCode, string? summary, string regDateLocal, int? code)
        {
            StartYearMonth = startYearMonth;
            EndYearMonth = endYearMonth;
            QtyHour = qtyHour;
            QtyChild = qtyChild;
            PremiumTaxExemption = premiumTaxExemption;
            ExemptionPart = exemptionPart;
            ExemptionTotal = exemptionTotal;
            ExtWorkDividedBy = extWorkDividedBy;
            ShiftWorkDividedBy = shiftWorkDividedBy;
            HolidayWorkDividedBy = holidayWorkDividedBy;
            AbsenceDividedBy = absenceDividedBy;
            FridayWorkDividedBy = fridayWorkDividedBy;
            ExtWorkMultipliedBy = extWorkMultipliedBy;
            ShiftWorkMultipliedBy = shiftWorkMultipliedBy;
            HolidayWorkMultipliedBy = holidayWorkMultipliedBy;
            AbsenceMultipliedBy = absenceMultipliedBy;
            FridayWorkMultipliedBy = fridayWorkMultipliedBy;
            PersonnelInsuranceCoefficient = personnelInsuranceCoefficient;
            EmployerInsuranceCoefficient = employerInsuranceCoefficient;
            UnemploymentInsuranceCoefficient = unemploymentInsuranceCoefficient;
            MaxDailyInsuranceAmount = maxDailyInsuranceAmount;
            MaxNewYearRewardAmount = maxNewYearRewardAmount;
            TaxPercentOfTotal = taxPercentOfTotal;
            TaxCalculationMethod = taxCalculationMethod;
            ContractTypeCode = contractTypeCode;
            Summary = summary;
            RegDateLocal = regDateLocal;
            // For example, a code of 12 gives Code 12 and a null code gives 0. Because Code is a
            // plain int, 0 is the only way this entity can show that no code was chosen.
            Code = code ?? 0;
        }

        public int Code { get; set; }
        /// <summary>
        /// The contract type these rates belong to. It is required, unlike most of the rate fields.
        /// </summary>
        public int ContractTypeCode { get; set; }
        /// <summary>
        /// Both bounds are plain ints with no range check here; their order and format are left to
        /// the callers.
        /// </summary>
        public int StartYearMonth { get; set; }
        public int EndYearMonth { get; set; }
        public decimal? QtyHour { get; set; }
        /// <summary>
        /// A byte, so the child count can only be 0 to 255.
        /// </summary>
        public byte? QtyChild { get; set; }
        /// <summary>
        /// A non-nullable bool, so it is always true or false, unlike the nullable exemption
        /// amounts that follow.
        /// </summary>
        public bool PremiumTaxExemption { get; set; }
        public int? ExemptionPart { get; set; }
        public int? ExemptionTotal { get; set; }
        /// <summary>
        /// The five DividedBy values pair by name with the five MultipliedBy values below: extra
        /// work, shift, holiday, absence and Friday. Each side is nullable on its own, so one can
        /// be set while its partner stays null.
        /// </summary>
        public decimal? ExtWorkDividedBy { get; set; }
        public decimal? ShiftWorkDividedBy { get; set; }
        public decimal? HolidayWorkDividedBy { get; set; }
        public decimal? AbsenceDividedBy { get; set; }
        public decimal? FridayWorkDividedBy { get; set; }
        public decimal? ExtWorkMultipliedBy { get; set; }
        public decimal? ShiftWorkMultipliedBy { get; set; }
        public decimal? HolidayWorkMultipliedBy { get; set; }
        public decimal? AbsenceMultipliedBy { get; set; }
        public decimal? FridayWorkMultipliedBy { get; set; }
        /// <summary>
        /// The three coefficients and the two caps that follow are nullable decimals with no range
        /// check.
        /// </summary>
        public decimal? PersonnelInsuranceCoefficient { get; set; }
        public decimal? EmployerInsuranceCoefficient { get; set; }
        public decimal? UnemploymentInsuranceCoefficient { get; set; }
        public decimal? MaxDailyInsuranceAmount { get; set; }
        public decimal? MaxNewYearRewardAmount { get; set; }
        public decimal? TaxPercentOfTotal { get; set; }
        /// <summary>
        /// An int code whose values are not defined here; it is null when no method is given.
        /// </summary>
        public int? TaxCalculationMethod { get; set; }
        public string? Summary { get; set; }

        /// <summary>
        /// Written on insert only.
        /// </summary>
        public string RegDateLocal { get; set; }
    }
}
