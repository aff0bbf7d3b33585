using System;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group
{
    /// <summary>
    /// Current and previous period figures for a group, with their difference and growth.
    /// </summary>
    public class CustomerGroupGrowthDto
    {
        /// <summary>
        /// شناسه گروه
        /// </summary>
        public int ClubGroupId { get; set; }

        /// <summary>
        /// نام گروه مشتریان
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// مبلغ کل خرید فعلی
        /// </summary>
        public decimal TotalPurchaseAmount_Current { get; set; }

        /// <summary>
        /// مبلغ کل خرید دوره قبل
        /// </summary>
        public decimal TotalPurchaseAmount_Previous { get; set; }

        /// <summary>
        /// تعداد کل سفارشات فعلی
        /// </summary>
        public int TotalOrders_Current { get; set; }

        /// <summary>
        /// تعداد کل سفارشات دوره قبل
        /// </summary>
        public int TotalOrders_Previous { get; set; }

        /// <summary>
        /// تغییر خالص مبلغ خرید
        /// </summary>
        public decimal Diff_PurchaseAmount { get; set; }

        /// <summary>
        /// تغییر خالص تعداد سفارش
        /// </summary>
        public int Diff_TotalOrders { get; set; }

        /// <summary>
        /// درصد رشد مبلغ خرید
        /// مقدار nullable چون ممکن است حالت خاص وجود داشته باشد
        /// مثلاً زمانی که Previous برابر صفر باشد
        /// </summary>
        public decimal? Growth_Percent_Purchase { get; set; }

        /// <summary>
        /// درصد رشد تعداد سفارش
        /// مقدار nullable چون ممکن است حالت خاص وجود داشته باشد
        /// مثلاً زمانی که Previous برابر صفر باشد
        /// </summary>
        public decimal? Growth_Percent_Order { get; set; }

        /// <summary>
        /// تعداد اعضای گروه در دوره فعلی
        /// خروجی AVG → لذا decimal
        /// </summary>
        public decimal GroupCount_Current { get; set; }

        /// <summary>
        /// تعداد اعضای گروه در دوره قبل
        /// خروجی AVG → لذا decimal
        /// </summary>
        public decimal GroupCount_Previous { get; set; }

        /// <summary>
        /// درصد رشد تعداد اعضای گروه
        /// </summary>
        public decimal Growth_Percent_GroupCount { get; set; }

        /// <summary>
        /// زمان آخرین بروزرسانی
        /// DATETIME در SQL معادل DateTime در #C است
        /// </summary>
        public DateTime CurrentUpdateTime { get; set; }
    }
}
