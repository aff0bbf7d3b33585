/*
 * Workshop identity, correspondent and address for one YearMonth, with an int ReceiptCount and a
 * set of T-prefixed figures.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;

public sealed class WageReceiptWorkshopDto
{
    public int YearMonth { get; set; }

    public long WorkshopCode { get; set; }

    public string WorkshopName { get; set; }

    public string WorkshopCorrespondentName { get; set; }

    public string WorkshopAddress { get; set; }

    public int ReceiptCount { get; set; }

    public int TQtyDayWork { get; set; }

    public long TTotalIncAmount { get; set; }

    public long TTotalInsuranceAssignedAmount { get; set; }

    public long TInsureAmountPer { get; set; }

    public long TInsureAmountWork { get; set; }

    public long TUnemploymentInsureAmount { get; set; }

    public long TMonthlyAmount { get; set; }

    public long TDailyAmount { get; set; }

    public long TBaseYearsAmount { get; set; }

    /// <summary>
    /// TMarriageAmount is a string, while every other T-prefixed figure here is numeric, so it must
    /// be parsed before any arithmetic.
    /// </summary>
    public string TMarriageAmount { get; set; }
}
