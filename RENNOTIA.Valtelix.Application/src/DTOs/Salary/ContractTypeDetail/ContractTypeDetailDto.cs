/*
 * Holds per-period settings of a contract type: start and end year-month, hour quantity, insurance
 * coefficients, child count, caps, tax and exemption settings, and a divisor and multiplier for
 * each of extra work, shift work, holiday work, absence and Friday work. It also carries its own
 * code and a registration date as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;

public sealed class ContractTypeDetailDto
{
    public int Code { get; set; }


    public string RegDateLocal { get; set; }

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
    /// Holds the int code of the owning contract type; unlike most fields here it is not nullable.
    /// </summary>
    public int ContractTypeCode { get; set; }

    public bool PremiumTaxExemption { get; set; }

    public int? ExemptionPart { get; set; }

    public int? ExemptionTotal { get; set; }

    /// <summary>
    /// All ten DividedBy and MultipliedBy values are nullable decimals, so null means unset rather
    /// than zero.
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
