/*
 * Input for a contract type detail. It has the same fields as ContractTypeDetailDto except the
 * detail's own Code and RegDateLocal.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;

public class ContractTypeDetailParamDto
{
    public int StartYearMonth { get; set; }

    public int EndYearMonth { get; set; }


    public decimal? QtyHour { get; set; }

    public decimal? PersonnelInsuranceCoefficient { get; set; }

    public decimal? EmployerInsuranceCoefficient { get; set; }

    public decimal? UnemploymentInsuranceCoefficient { get; set; }

    public byte? QtyChild { get; set; }

    public decimal? MaxDailyInsuranceAmount { get; set; }

    public decimal? MaxNewYearRewardAmount { get; set; }

    public string? Summary { get; set; }

    public decimal? TaxPercentOfTotal { get; set; }

    public int? TaxCalculationMethod { get; set; }

    /// <summary>
    /// ContractTypeCode is a non-nullable int, so an omitted value arrives as 0.
    /// </summary>
    public int ContractTypeCode { get; set; }

    public bool PremiumTaxExemption { get; set; }

    public int? ExemptionPart { get; set; }

    public int? ExemptionTotal { get; set; }

    /// <summary>
    /// Null divisors and multipliers stay null; this type gives them no default.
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
}
