using System;
using Utils;

namespace RENNOTIA.Shared.Common.Models
{
    public class LoginInfoModel
    {
        /// <summary>
        /// کد کاربر
        /// </summary>
        public int UserCode { get; set; }

        /// <summary>
        /// نام کاربر
        /// </summary>
        public string UserName { get; set; }

        public bool IsSystemAdmin { get; set; }

        public string SessionId { get; set; }

        //بخاطر پیام سیستم
        public bool IsRazorPage { get; set; }

        public int? ServerIndex { get; set; }

        public string LockSerial { get; set; }

        /// <summary>
        /// تاریخ فعلی سیستم
        /// </summary>
        public string SystemDate => DateExtensions.GetSystemDate(DateTime.Now);

        /// <summary>
        /// زمان فعلی سیستم
        /// </summary>
        public string SystemTime => DateExtensions.GetFullTime(DateTime.Now);

        public string Database { get; set; }
    }
}
