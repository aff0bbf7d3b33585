using System;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group
{
    /// <summary>
    /// Purchase totals and averages for one club group over a period.
    /// </summary>
    public class ClubGroupSummaryDto
    {
        /// <summary>
        /// کد یکتا — همان کدی که در ستون Code جدول وجود دارد
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// نام گروه مشتری — نام گروه مشتری باشگاهی مشتری
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// کد گروه — کد یکتا گروه مشتری
        /// </summary>
        public int ClubGroupId { get; set; }

        /// <summary>
        /// شروع بازه زمانی — تاریخ شروع محاسبه پویا
        /// </summary>
        public DateTime PeriodFrom { get; set; }

        /// <summary>
        /// پایان بازه زمانی — تاریخ پایان محاسبه پویا
        /// </summary>
        public DateTime PeriodTo { get; set; }

        /// <summary>
        /// جمع مبلغ خریدها — مجموع مبلغ خرید مشتریان این گروه در بازه زمانی
        /// </summary>
        public decimal TotalPurchaseAmount { get; set; }

        /// <summary>
        /// تعداد کل سفارشات — مجموع تعداد سفارشات مشتریان این گروه در بازه زمانی
        /// </summary>
        public long TotalOrder { get; set; }

        /// <summary>
        /// تعداد مشتریان — تعداد کاربران مشتری باشگاهی این گروه
        /// </summary>
        public int GroupCount { get; set; }

        /// <summary>
        /// میانگین مبلغ خرید — میانگین مبلغ خرید در هر سفارش
        /// </summary>
        public decimal AvgPurchaseAmount { get; set; }

        /// <summary>
        /// میانگین سفارش به ازای هر کاربر — میانگین تعداد سفارش به ازای هر عضو از اعضای این گروه
        /// </summary>
        public decimal AvgOrderPerUser { get; set; }

        /// <summary>
        /// زمان آخرین بروزرسانی — تاریخ و زمان آخرین بروزرسانی جدول فعلی
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }
}
