/*
 * Describes one earning or deduction used on wage receipts: its code and names, its type and
 * priority, the flags tied to extra work, tax, insurance, working days, new-year reward and years,
 * the unit flags, and the subsidiary account it posts to. The constructor copies every argument
 * without checks or defaults.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A wage factor (an earning or a deduction of the receipt), stored in HD_RevenueTypes. Type,
    /// LatinName and IsAmount decide which of the other fields an update may change.
    /// </summary>
    [Table("HD_RevenueTypes")]
    public class WageFactor
    {
        /// <summary>
        /// Every flag must be passed explicitly because none has a default; only
        /// subsidiaryAccountCode may be null.
        /// </summary>
        public WageFactor(short code, string name, string latinName, byte type, short priority,
            bool hasExtWork, bool hasTax, bool hasMonthRate, bool hasWorkingDaysEffect, bool hasNewYearRewardEffect,
            bool isAmount, bool isDec, bool isActive, bool isMinute, bool isHour, bool isDay, bool hasYearsEffect,
            bool isContinuous, bool isWelfare, bool isNoEffectInsuranceDailyAmount, bool isReceiptPrint,
            bool hasInsurance, long? subsidiaryAccountCode)
        {
            Code = code;
            Name = name;
            LatinName = latinName;
            Type = type;
            Priority = priority;
            HasExtWork = hasExtWork;
            HasTax = hasTax;
            HasMonthRate = hasMonthRate;
            HasWorkingDaysEffect = hasWorkingDaysEffect;
            HasNewYearRewardEffect = hasNewYearRewardEffect;
            IsAmount = isAmount;
            IsDec = isDec;
            IsActive = isActive;
            IsMinute = isMinute;
            IsHour = isHour;
            IsDay = isDay;
            HasYearsEffect = hasYearsEffect;
            IsContinuous = isContinuous;
            IsWelfare = isWelfare;
            IsNoEffectInsuranceDailyAmount = isNoEffectInsuranceDailyAmount;
            IsReceiptPrint = isReceiptPrint;
            HasInsurance = hasInsurance;
            SubsidiaryAccountCode = subsidiaryAccountCode;
        }

        /// <summary>
        /// A short supplied by the caller, so codes are limited to the short range and are not
        /// generated here.
        /// </summary>
        public short Code { get; set; }
        public string Name { get; set; }
        public string LatinName { get; set; }
        /// <summary>
        /// A byte whose values are not defined here.
        /// </summary>
        public byte Type { get; set; }
        public short Priority { get; set; }
        public bool HasExtWork { get; set; }
        public bool HasTax { get; set; }
        public bool HasMonthRate { get; set; }
        public bool HasWorkingDaysEffect { get; set; }
        public bool HasNewYearRewardEffect { get; set; }
        public bool IsAmount { get; set; }
        public bool IsDec { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// IsMinute, IsHour and IsDay are three separate flags. Nothing here keeps them mutually
        /// exclusive, so more than one of them, or none, may be true.
        /// </summary>
        public bool IsMinute { get; set; }
        public bool IsHour { get; set; }
        public bool IsDay { get; set; }
        public bool HasYearsEffect { get; set; }
        public bool IsContinuous { get; set; }
        public bool IsWelfare { get; set; }
        public bool IsNoEffectInsuranceDailyAmount { get; set; }
        public bool IsReceiptPrint { get; set; }
        public bool HasInsurance { get; set; }
        /// <summary>
        /// Null when the factor is linked to no subsidiary account.
        /// </summary>
        public long? SubsidiaryAccountCode { get; set; }
    }
}
