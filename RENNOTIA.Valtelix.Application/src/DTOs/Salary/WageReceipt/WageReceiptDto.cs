/*
 * Flat row for one wage receipt. The Column attributes from
 * System.ComponentModel.DataAnnotations.Schema name the source column for each property, for
 * mappers that honor them. Many source names differ from the property names, so renaming a
 * property does not change its source, but editing a Column value does. Money is held as long,
 * fractional counts as decimal and day counts as int.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;

public sealed class WageReceiptDto
{
    [Column("Code")]
    public long Code { get; set; }
    /// <summary>
    /// PersonnelName reads the Name column, so the column name alone does not say whose name it is.
    /// </summary>
    [Column("Name")]
    public string PersonnelName { get; set; }

    /// <summary>
    /// Read from CodePersonel; the value in the attribute must match the column spelling exactly.
    /// </summary>
    [Column("CodePersonel")]
    public long PersonnelCode { get; set; }

    /// <summary>
    /// PersonnelNumber is text rather than a number type, so leading zeros and non-digit characters
    /// are kept.
    /// </summary>
    [Column("CodeMoadelPer")]
    public string PersonnelNumber { get; set; }

    /// <summary>
    /// PersonnelEquivalentCode is filled from DocumentNo.
    /// </summary>
    [Column("DocumentNo")]
    public string PersonnelEquivalentCode { get; set; }

    [Column("PersonnelNationalCode")]
    public string PersonnelNationalCode { get; set; }

    /// <summary>
    /// The service location code and name come from the CostCenter and NameCostCenter columns.
    /// </summary>
    [Column("CostCenter")]
    public long ServiceLocationCode { get; set; }

    [Column("NameCostCenter")]
    public string ServiceLocationName { get; set; }

    [Column("WorkShop")]
    public long WorkshopCode { get; set; }

    [Column("NameWorkShop")]
    public string WorkshopName { get; set; }

    /// <summary>
    /// TotalAmount is read as stored; nothing in this class derives it from the component amounts
    /// below.
    /// </summary>
    [Column("TotalAmount")]
    public long TotalAmount { get; set; }

    [Column("BaseAmount")]
    public long BaseAmount { get; set; }

    [Column("BaseYearsAmount")]
    public long BaseYearsAmount { get; set; }

    [Column("ChildrensAmount")]
    public long ChildrensAmount { get; set; }

    [Column("MarriageAmount")]
    public long MarriageAmount { get; set; }

    [Column("CouponAmount")]
    public long CouponAmount { get; set; }

    [Column("HousingAmount")]
    public long HousingAmount { get; set; }

    [Column("TransferAmount")]
    public long TransferAmount { get; set; }

    [Column("BadWeatherAmount")]
    public long BadWeatherAmount { get; set; }

    [Column("BadWorkConditionAmount")]
    public long BadWorkConditionAmount { get; set; }

    [Column("WorkPlaceExtAmount")]
    public long WorkPlaceExtAmount { get; set; }

    [Column("ExtWorkAmount")]
    public long ExtWorkAmount { get; set; }

    /// <summary>
    /// ExtWorkCount, ShiftWorkCount, HolidayWorkCount and FridayWorkCount are decimal, so a value
    /// like 1.5 is kept, while each matching amount is a whole long.
    /// </summary>
    [Column("ExtWorkCount")]
    public decimal ExtWorkCount { get; set; }

    [Column("AbsorbAmount")]
    public long AbsorbAmount { get; set; }

    [Column("AssistAmount")]
    public long AssistAmount { get; set; }

    [Column("DeductionsAmount")]
    public long DeductionsAmount { get; set; }

    [Column("AbsencePenaltyAmount")]
    public long AbsencePenaltyAmount { get; set; }

    /// <summary>
    /// QtyDayWork, QtySickLeave and AbsenceDays are whole-day ints.
    /// </summary>
    [Column("QtyDayWork")]
    public int QtyDayWork { get; set; }

    [Column("YearMonth")]
    public int YearMonth { get; set; }

    [Column("InsureAmountWork")]
    public long InsureAmountWork { get; set; }

    [Column("InsureAmountPer")]
    public long InsureAmountPer { get; set; }

    /// <summary>
    /// TaxAssignedAmount, TaxAmount and CalculatedTaxAmount are three separate stored figures, and
    /// none of them is computed from another here.
    /// </summary>
    [Column("TaxAssignedAmount")]
    public long TaxAssignedAmount { get; set; }

    [Column("TaxAmount")]
    public long TaxAmount { get; set; }

    [Column("CalculatedTaxAmount")]
    public long CalculatedTaxAmount { get; set; }

    [Column("InsurAssignedAmount")]
    public long InsurAssignedAmount { get; set; }

    /// <summary>
    /// There are sixteen extra amount slots, numbered 1 to 8 and 11 to 18, each mapped to the
    /// column of the same name.
    /// </summary>
    [Column("EtcExtAmount1")]
    public long EtcExtAmount1 { get; set; }

    [Column("EtcExtAmount2")]
    public long EtcExtAmount2 { get; set; }

    [Column("EtcExtAmount3")]
    public long EtcExtAmount3 { get; set; }

    [Column("EtcExtAmount4")]
    public long EtcExtAmount4 { get; set; }

    [Column("EtcExtAmount5")]
    public long EtcExtAmount5 { get; set; }

    [Column("EtcExtAmount6")]
    public long EtcExtAmount6 { get; set; }

    [Column("EtcExtAmount7")]
    public long EtcExtAmount7 { get; set; }

    [Column("EtcExtAmount8")]
    public long EtcExtAmount8 { get; set; }

    [Column("EtcExtAmount11")]
    public long EtcExtAmount11 { get; set; }

    [Column("EtcExtAmount12")]
    public long EtcExtAmount12 { get; set; }

    [Column("EtcExtAmount13")]
    public long EtcExtAmount13 { get; set; }

    [Column("EtcExtAmount14")]
    public long EtcExtAmount14 { get; set; }

    [Column("EtcExtAmount15")]
    public long EtcExtAmount15 { get; set; }

    [Column("EtcExtAmount16")]
    public long EtcExtAmount16 { get; set; }

    [Column("EtcExtAmount17")]
    public long EtcExtAmount17 { get; set; }

    [Column("EtcExtAmount18")]
    public long EtcExtAmount18 { get; set; }

    [Column("RewardAmount")]
    public long RewardAmount { get; set; }

    [Column("ShiftWorkAmount")]
    public long ShiftWorkAmount { get; set; }

    [Column("ShiftWorkCount")]
    public decimal ShiftWorkCount { get; set; }

    [Column("HolidayWorkAmount")]
    public long HolidayWorkAmount { get; set; }

    [Column("HolidayWorkCount")]
    public decimal HolidayWorkCount { get; set; }

    [Column("FridayWorkAmount")]
    public long FridayWorkAmount { get; set; }

    [Column("FridayWorkCount")]
    public decimal FridayWorkCount { get; set; }

    [Column("UnemploymentInsureAmount")]
    public long UnemploymentInsureAmount { get; set; }

    [Column("HousingPayment")]
    public long HousingPayment { get; set; }

    [Column("QtySickLeave")]
    public int QtySickLeave { get; set; }

    [Column("RoundAmount")]
    public long RoundAmount { get; set; }

    [Column("LastMonthRoundAmount")]
    public long LastMonthRoundAmount { get; set; }

    [Column("CreditorAmount")]
    public long CreditorAmount { get; set; }

    [Column("TripAmount")]
    public long TripAmount { get; set; }

    [Column("LoanInstallment")]
    public long LoanInstallment { get; set; }

    [Column("MissionAmount")]
    public long MissionAmount { get; set; }

    [Column("AbsenceDays")]
    public int AbsenceDays { get; set; }

    /// <summary>
    /// The account codes from here on take their values from columns named unlike the properties,
    /// so the Column value, not the property name, decides the source.
    /// </summary>
    [Column("codemoainCompanyinsure")]
    public long InsuranceSubsidiaryAccountCode { get; set; }

    [Column("InsuranceSubsidiaryAccountName")]
    public string InsuranceSubsidiaryAccountName { get; set; }

    /// <summary>
    /// Nullable, unlike the subsidiary code above, so a receipt without this account keeps null
    /// instead of zero.
    /// </summary>
    [Column("CodeTasfzilCompanyInsure")]
    public long? InsuranceDetailAccountCode { get; set; }

    [Column("InsuranceDetailAccountName")]
    public string InsuranceDetailAccountName { get; set; }

    [Column("Hesab_No")]
    public long PersonnelDetailAccountCode { get; set; }

    [Column("PersonnelDetailAccountName")]
    public string PersonnelDetailAccountName { get; set; }

    /// <summary>
    /// Nullable, because a receipt may have no workshop detail account code.
    /// </summary>
    [Column("AccDlCode")]
    public long? WorkshopDetailAccountCode { get; set; }

    [Column("WorkshopDetailAccountName")]
    public string WorkshopDetailAccountName { get; set; }

    [Column("CodeTafzil")]
    public long ServiceLocationDetailAccountCode { get; set; }

    [Column("ServiceLocationDetailAccountName")]
    public string ServiceLocationDetailAccountName { get; set; }

    [Column("ExtWorkAssignedAmount")]
    public long ExtWorkAssignedAmount { get; set; }

    [Column("AmountHour")]
    public long AmountHour { get; set; }

    /// <summary>
    /// QtyHourWork is decimal, so it can hold fractions, while AmountHour is a whole long.
    /// </summary>
    [Column("QtyHourWork")]
    public decimal QtyHourWork { get; set; }

    /// <summary>
    /// These two figures sit beside TaxAssignedAmount, and neither is summed into it here.
    /// </summary>
    [Column("NoContinuousTaxAssigned")]
    public long NoContinuousTaxAssigned { get; set; }

    [Column("ContinuousTaxAssigned")]
    public long ContinuousTaxAssigned { get; set; }

    /// <summary>
    /// Both tax company account codes are non-nullable, so a missing source value cannot be held as
    /// null.
    /// </summary>
    [Column("CodeMoainCompanyTax")]
    public long TaxCompanySubsidiaryAccountCode { get; set; }

    [Column("TaxCompanySubsidiaryAccountName")]
    public string TaxCompanySubsidiaryAccountName { get; set; }

    [Column("CodeTafzilCompanyTax")]
    public long TaxCompanyDetailAccountCode { get; set; }

    [Column("TaxCompanyDetailAccountName")]
    public string TaxCompanyDetailAccountName { get; set; }

    /// <summary>
    /// DailyAmount has no Column attribute, so a mapper that honors the attribute looks for a
    /// column named DailyAmount.
    /// </summary>
    public long DailyAmount { get; set; }

    [Column("ProjectCode")]
    public long? ProjectAccountCode { get; set; }

    /// <summary>
    /// TreatyRowCode and its insurance detail account code are both nullable, so receipts without a
    /// treaty row leave them null.
    /// </summary>
    [Column("TreatyRowCode")]
    public long? TreatyRowCode { get; set; }

    [Column("TreatyRowInsuranceDetailAccountCode")]
    public long? TreatyRowInsuranceDetailAccountCode { get; set; }

    /// <summary>
    /// Nullable tax detail account of the service location, kept apart from
    /// ServiceLocationDetailAccountCode above.
    /// </summary>
    [Column("ServiceLocationTaxDetailAccountCode")]
    public long? ServiceLocationTaxDetailAccountCode { get; set; }

    [Column("LoanRemain")]
    public long LoanRemain { get; set; }

    [Column("SupplementaryInsurance")]
    public long SupplementaryInsurance { get; set; }

    [Column("LifeInsurance")]
    public long LifeInsurance { get; set; }

    [Column("PayableInsurance")]
    public long PayableInsurance { get; set; }

    [Column("NewYearRewardAmount")]
    public long NewYearRewardAmount { get; set; }

    [Column("YearsAmount")]
    public long YearsAmount { get; set; }

    [Column("TaxAssignedNewYearRewardAmount")]
    public long TaxAssignedNewYearRewardAmount { get; set; }

    [Column("EtcAdvantages")]
    public long EtcAdvantages { get; set; }

    /// <summary>
    /// Unlike the other amounts here, these three income figures are nullable, so an unset value
    /// stays null rather than reading as zero.
    /// </summary>
    [Column("IncContinuous")]
    public long? IncContinuous { get; set; }

    [Column("IncNoContinuous")]
    public long? IncNoContinuous { get; set; }

    [Column("IncGrossNoContinuous")]
    public long? IncGrossNoContinuous { get; set; }

    /// <summary>
    /// NetTotalAmount is stored beside TotalAmount, and nothing here derives one from the other.
    /// </summary>
    [Column("NetTotalAmount")]
    public long NetTotalAmount { get; set; }

    /// <summary>
    /// These last four amounts also appear, with the same names, in TaxReceiptDetailDto.
    /// </summary>
    [Column("TuitionAmount")]
    public long TuitionAmount { get; set; }

    [Column("StandByAmount")]
    public long StandByAmount { get; set; }

    [Column("WelfareAmount")]
    public long WelfareAmount { get; set; }

    [Column("EffortAmount")]
    public long EffortAmount { get; set; }
}
