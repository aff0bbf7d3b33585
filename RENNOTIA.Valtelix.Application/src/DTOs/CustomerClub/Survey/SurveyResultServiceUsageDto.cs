using RENNOTIA.Valtelix.Application.Enums.Restaurant;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    /// <summary>
    /// Use of one service type, in count and in percent of all users.
    /// </summary>
    public class SurveyResultServiceUsageDto
    {
        /// <summary>
        /// نوع سرویس دهی
        /// </summary>
        public OrderingType ServiceTypeId { get; set; }

        /// <summary>
        /// عنوان نوع سرویسدهی
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// تعداد استفاده کنده از این سرویس
        /// </summary>
        public int UsageCount { get; set; }

        /// <summary>
        /// محاسبه درصد استفاده از سرویس مورد نظر
        /// </summary>
        /// <remarks>(تعداد استفاده کنندگان از سرویس مورد نظر/تعداد کل کاربران) * 100</remarks>
        public decimal PercentageOfUsers { get; set; }
    }
}
