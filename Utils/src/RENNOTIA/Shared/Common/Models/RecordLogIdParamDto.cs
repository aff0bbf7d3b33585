using System;

namespace RENNOTIA.Shared.Common.Models
{
    /// <summary>
    /// این کلاس پارامتر برای درخواست دریافت لاگ می باشد
    /// </summary>
    public class RecordLogIdParamDto
    {
        /// <summary>
        /// شماره ردیف رکورد
        /// </summary>
        public Guid RecordId { get; set; }

        /// <summary>
        /// کد فرم
        /// </summary>
        public string FormId { get; set; }

        /// <summary>
        /// عنوان فرم
        /// </summary>
        public string ObjectTitle { get; set; }
    }
}
