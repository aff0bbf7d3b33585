/*
 * One row of income figures for a single receipt, with every amount a long except
 * CurrencyExchangeAmount and every state a byte. Most income kinds come in pairs, a field and its
 * NoTax counterpart. These pairs are split between continuous and non-continuous income and
 * between cash and non-cash.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TaxDisk;

public sealed class TaxReceiptDetailDto
{
    public string NationalCode { get; set; }

    public long PaymentType { get; set; }

    public byte ServiceLocationState { get; set; }

    public byte ExceptionTypeCode { get; set; }

    public long CurrencyType { get; set; }

    /// <summary>
    /// Held as int while the other amounts here are long, so its largest value is 2,147,483,647.
    /// </summary>
    public int CurrencyExchangeAmount { get; set; }

    public long IncContinuousCash { get; set; }

    public long IncContinuousCashNoTax { get; set; }

    /// <summary>
    /// Housing and transport each pair a byte state with a long amount, DecHousingAmount and
    /// DecTransportAmount.
    /// </summary>
    public byte HousingState { get; set; }

    public long DecHousingAmount { get; set; }

    public byte TransportState { get; set; }

    public long DecTransportAmount { get; set; }

    public long IncContinuousNonCash { get; set; }

    public long IncContinuousNonCashNoTax { get; set; }

    public long Fee { get; set; }

    public long ResearchContractAmount { get; set; }

    public long ExtWorkAmount { get; set; }

    public long TripAmount { get; set; }

    public long MissionAmount { get; set; }

    public long MeritPayAmount { get; set; }

    public long RewardAmount { get; set; }

    public long EndYearRewardAmount { get; set; }

    public long NewYearRewardAmount { get; set; }

    public long TerminationRewardAmount { get; set; }

    public long LayoffDamageAmount { get; set; }

    public long SeveranceCompensationAmount { get; set; }

    public long YearsAmount { get; set; }

    public long UnUsedLeavesAmount { get; set; }

    public long IncNoContinuousCash { get; set; }

    public long IncNoContinuousCashNoTax { get; set; }

    public long IncNoContinuousNonCash { get; set; }

    public long IncNoContinuousNonCashNoTax { get; set; }

    public long HealthInsurance { get; set; }

    public long LifeInsurance { get; set; }

    /// <summary>
    /// SumAmount is a stored field; nothing in this class derives it from the amounts above, so
    /// whoever fills the row keeps it consistent.
    /// </summary>
    public long SumAmount { get; set; }

    /// <summary>
    /// Ties the row to its receipt, while NationalCode at the top identifies the person.
    /// </summary>
    public long ReceiptCode { get; set; }

    public long TuitionAmount { get; set; }

    public long StandByAmount { get; set; }

    public long WelfareAmount { get; set; }

    public long EffortAmount { get; set; }
}
