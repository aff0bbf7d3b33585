/*
 * Full definition of a wage factor: names, an optional subsidiary account with its display name, a
 * WageFactorType and a set of boolean switches. The Has flags and Is flags are independent
 * properties. Nothing here keeps them consistent; for example, any mix of IsDay, IsHour, IsMinute
 * and IsAmount can be set at once.
 */
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;

public class WageFactorDto
{
    public short Code { get; set; }

    public string Name { get; set; }

    public string LatinName { get; set; }

    public long? SubsidiaryAccountCode { get; set; }

    public string SubsidiaryAccountName { get; set; }

    public WageFactorType Type { get; set; }

    public bool HasExtWork { get; set; }

    public bool HasInsurance { get; set; }

    public bool HasTax { get; set; }

    public bool HasMonthRate { get; set; }

    public bool HasYearsEffect { get; set; }

    public bool HasNewYearRewardEffect { get; set; }

    public bool HasWorkingDaysEffect { get; set; }

    public short Priority { get; set; }

    public bool IsDay { get; set; }

    public bool IsHour { get; set; }

    public bool IsMinute { get; set; }

    public bool IsAmount { get; set; }

    public bool IsContinuous { get; set; }

    public bool IsWelfare { get; set; }

    public bool IsActive { get; set; }

    /// <summary>
    /// IsDec is the only nullable flag, so it has a third, unset state.
    /// </summary>
    public bool? IsDec { get; set; }

    public bool IsReceiptPrint { get; set; }

    public string Summary { get; set; }

    public bool IsNoEffectInsuranceDailyAmount { get; set; }
}
