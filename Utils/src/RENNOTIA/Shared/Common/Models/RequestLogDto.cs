/*
 * Describes one logged API call: a long serial id, the calling user code, the database name, the
 * called address, the IP and the creation time. Here UserCode is a non-null int, while
 * RecordLogDto keeps it as a nullable long.
 */
using System;

namespace RENNOTIA.Shared.Common.Models
{
    public class RequestLogDto
    {
        /// <summary>
        /// شماره سریال
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// کد کاربر
        /// </summary>
        public int UserCode { get; set; }
        /// <summary>
        /// نام دیتابیس 
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// آدرس فراخوانی
        /// </summary>
        public string ApiAddress { get; set; }
        /// <summary>
        /// تاریخ بروزرسانی
        /// </summary>
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// آی پی کاربر
        /// </summary>
        public string IpAddress { get; set; }
    }
}
