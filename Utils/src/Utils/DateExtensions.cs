/*
 * Converts between DateTime values and "yyyy/MM/dd"-style strings in the Persian (solar) or
 * Gregorian calendar. The calendar is chosen by GetDateTimeType from the UI culture. Most display
 * methods first pass the date through SetTimeZoneUser, and parsing goes through GetGregorianDate,
 * which reads fixed character positions. The SQL helpers produce literal fragments: a quoted
 * value, or the bare word null for a missing date. Parsing is strict in GetSystemDate, which
 * throws on bad input, and lenient in GetDateTime and IsValidDate, which return null or false.
 */
using System;
using System.Globalization;
using RENNOTIA.Shared.Common;
using RENNOTIA.Shared.Common.Models;

namespace Utils
{
    public static class DateExtensions
    {
        /// <summary>
        /// این متر به بررس شمسی بودن یک تاریخ وترتیب آن می پردازد
        /// </summary>
        /// <param name="persianDate"></param>
        /// <returns></returns>
        public static bool IsValidDate(this string persianDate)
        {
            // GetSystemDate throws InvalidCastException for text it cannot parse; catching it here
            // turns both that case and a null result into false.
            try
            {
                var time = persianDate.GetSystemDate();
                return time.HasValue;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// زمان را برمی گرداند بدون تایم زون
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetTime(this DateTime date)
        {
            // DateTime.MinValue stands for "no date", so it gives an empty string instead of
            // "00:00".
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }

            date = SetTimeZoneUser(date);
            return date.ToString("HH:mm");
        }

        /// <summary>
        /// زمان را برمی گرداند بدون تایم زون
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetFullTime(this DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }

            date = SetTimeZoneUser(date);
            return date.ToString("HH:mm:ss");
        }

        public static string GetPersian10(this string persianDate)
        {
            // Only an eight-character value such as "02/07/15" is expanded: a first pair below 30
            // gets "14" in front, giving "1402/07/15", while "99/12/01" gets "13", giving
            // "1399/12/01". Any other length comes back unchanged.
            if (persianDate.IsNotEmpty() && persianDate.Length == 8)
            {
                if (persianDate[..2].ToInt() < 30)
                {
                    persianDate = "14" + persianDate;
                }
                else
                {
                    persianDate = "13" + persianDate;
                }
            }

            return persianDate;
        }

        public static string GetSystemDateTimeToSql(this DateTime? date)
        {
            if (date == null)
            {
                // The bare word null, without quotes, is meant to be spliced directly into a SQL
                // statement; GetSystemDateToSql follows the same rule.
                return "null";
            }

            return date.Value.GetSystemDateTimeToSql();
        }

        public static string GetSystemDateTimeToSql(this DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return "null";
            }

            // The en-US culture keeps Latin digits and the "/" and ":" separators whatever the
            // current culture is, so 7 Oct 2023 14:05:09.123 becomes '2023/10/07 14:05:09:123'.
            return "'" + date.ToString("yyyy/MM/dd HH:mm:ss:fff", new CultureInfo("en-US")) + "'";
        }

        public static string GetSystemDateToSql(this DateTime? date)
        {
            if (date == null)
            {
                return "null";
            }

            return date.Value.GetSystemDateToSql();
        }

        public static string GetSystemDateToSql(this DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return "null";
            }

            return "'" + date.ToString("yyyy/MM/dd", new CultureInfo("en-US")) + "'";
        }

        public static DateTime? GetSystemDate(this string date, string time = null, DateTime? defaultDate = null)
        {
            // An empty date gives back defaultDate, which is null unless the caller passes one.
            if (date.IsEmpty())
            {
                return defaultDate;
            }

            date = date.Trim();
            // When time is given it is joined after a space, so "1402/07/15" with "08:30" is
            // parsed as "1402/07/15 08:30".
            var type = GetDateTimeType();

            if (time.IsNotEmpty())
            {
                date = $"{date} {time}";
            }

            //در حالت لاتین از این شرط استفاده می شود تا حالت مقابل امتحان شود
            var g = date.GetGregorianDate(type == DateTimeType.Persian);
            if (g != null)
            {
                return g.Value;
            }

            // Unlike GetDateTime, this overload throws instead of returning null when the text
            // cannot be read in the calendar the culture selects.
            throw new InvalidCastException("تاریخ نامعتبر می باشد");
        }

        public static DateTime? GetDateTime(this string persianDate)
        {
            if (persianDate.IsEmpty())
            {
                return null;
            }

            // This always parses with the Persian calendar, whatever the culture, and returns null
            // instead of throwing on bad input.
            return persianDate.GetGregorianDate(true);
        }

        /// <summary>
        /// این متد به نمایش تاریخ شمسی می پردازد
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string GetSystemDate(this DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }

            date = SetTimeZoneUser(date);
            // The output is Persian, such as "1402/07/15", unless the UI culture name is exactly
            // "en".
            if (GetDateTimeType() == DateTimeType.Persian)
            {
                PersianCalendar pc = new PersianCalendar();
                // PersianCalendar throws for dates outside its supported range; this method,
                // GetPersianDate and GetSystemDateTime all turn that exception into an empty
                // string.
                try
                {
                    var y = pc.GetYear(date).ToString();
                    return $"{y}/{pc.GetMonth(date):00}/{pc.GetDayOfMonth(date):00}";
                }
                catch
                {
                    return string.Empty;
                }
            }

            return date.ToString("yyyy/MM/dd", new CultureInfo("en-US"));
        }

        public static string GetPersianDate(this DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }

            date = SetTimeZoneUser(date);
            PersianCalendar pc = new PersianCalendar();
            try
            {
                var y = pc.GetYear(date).ToString();
                return $"{y}/{pc.GetMonth(date):00}/{pc.GetDayOfMonth(date):00}";
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string GetSystemDateTime(this DateTime date)
        {
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }

            date = SetTimeZoneUser(date);
            if (GetDateTimeType() == DateTimeType.Persian)
            {
                PersianCalendar pc = new PersianCalendar();
                try
                {
                    var y = pc.GetYear(date).ToString();
                    // In the Persian branch the time part comes from GetFullTime, which calls
                    // SetTimeZoneUser again on the already-adjusted date.
                    return $"{y}/{pc.GetMonth(date):00}/{pc.GetDayOfMonth(date):00}" + " " + date.GetFullTime();
                }
                catch
                {
                    return string.Empty;
                }
            }

            return date.ToString("yyyy/MM/dd HH:mm:ss", new CultureInfo("en-US"));
        }

        public static string ToStringDate(this DateTime date, bool? isTime = null)
        {
            string res = "yyyy/MM/dd";
            // Any non-null value adds the time, even false; only null leaves the date alone.
            if (isTime != null)
            {
                res += " HH:mm:ss";
            }
            return date.ToString(res, new CultureInfo("en-US"));
        }

        public static string GetFullLetterPersianDate(this DateTime date)
        {
            // Unlike the other display methods there is no MinValue check here; the result is the
            // month name, a space, then the year, such as the month name followed by " 1402".
            date = SetTimeZoneUser(date);
            PersianCalendar pc = new PersianCalendar();
            string y = pc.GetYear(date).ToString();
            int m = pc.GetMonth(date);
            string mName = GetPersianMonthName(m);
            return mName + " " + y;
        }

        public static string GetFullLetterDate(this DateTime date)
        {
            date = SetTimeZoneUser(date);
            string y = date.Year.ToString();
            string mName = "";
            // The result is the abbreviated month name, a comma and the year, e.g. "Oct, 2023"; a
            // month outside 1 to 12 leaves the name empty.
            switch (date.Month)
            {
                case 1:
                    mName = "Jan";
                    break;
                case 2:
                    mName = "Feb";
                    break;
                case 3:
                    mName = "Mar";
                    break;
                case 4:
                    mName = "Apr";
                    break;
                case 5:
                    mName = "May";
                    break;
                case 6:
                    mName = "Jun";
                    break;
                case 7:
                    mName = "Jul";
                    break;
                case 8:
                    mName = "Aug";
                    break;
                case 9:
                    mName = "Sep";
                    break;
                case 10:
                    mName = "Oct";
                    break;
                case 11:
                    mName = "Novr";
                    break;
                case 12:
                    mName = "Dec";
                    break;

            }

            return mName + ", " + y;
        }

        public static string GetDayOfWeek(this DateTime date)
        {
            date = SetTimeZoneUser(date);
            return date.DayOfWeek.ToString();
        }

        public static int GetDay(this DateTime date)
        {
            date = SetTimeZoneUser(date);
            return date.Day;
        }

        public static int GetMonth(this DateTime date)
        {
            date = SetTimeZoneUser(date);
            return date.Month;
        }

        public static int GetYear(this DateTime date)
        {
            date = SetTimeZoneUser(date);
            return date.Year;
        }

        public static string GetPersianDayOfWeek(this DateTime date)
        {
            date = SetTimeZoneUser(date);
            string dName = "";
            PersianCalendar pc = new PersianCalendar();
            // The switch matches on the DayOfWeek enum name and maps it to a Persian day name; a
            // value that matches no case returns an empty string.
            string d = pc.GetDayOfWeek(date).ToString();
            switch (d)
            {
                case "Saturday":
                    dName = "شنبه";
                    break;
                case "Sunday":
                    dName = "یکشنبه";
                    break;
                case "Monday":
                    dName = "دوشنبه";
                    break;
                case "Tuesday":
                    dName = "سه شنبه";
                    break;
                case "Wednesday":
                    dName = "چهار شنبه";
                    break;
                case "Thursday":
                    dName = "پنجشنبه";
                    break;
                case "Friday":
                    dName = "جمعه";
                    break;
            }

            return dName;
        }

        public static string GetPersianDayNum(this DateTime date)
        {
            date = SetTimeZoneUser(date);
            PersianCalendar pc = new PersianCalendar();
            return pc.GetDayOfMonth(date).ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// The month number must be 1 to 12 (Persian numbering); any other number gives an empty
        /// string.
        /// </summary>
        public static string GetPersianMonthName(this int month)
        {
            string mName = "";
            switch (month)
            {
                case 1:
                    mName = "فروردین";
                    break;
                case 2:
                    mName = "اردیبهشت";
                    break;
                case 3:
                    mName = "خرداد";
                    break;
                case 4:
                    mName = "تیر";
                    break;
                case 5:
                    mName = "مرداد";
                    break;
                case 6:
                    mName = "شهریور";
                    break;
                case 7:
                    mName = "مهر";
                    break;
                case 8:
                    mName = "آبان";
                    break;
                case 9:
                    mName = "آذر";
                    break;
                case 10:
                    mName = "دی";
                    break;
                case 11:
                    mName = "بهمن";
                    break;
                case 12:
                    mName = "اسفند";
                    break;
            }

            return mName;
        }

        /// <summary>
        /// اول و آخر ماه شمسی تاریخ "yyyy/MM/dd"؛ ماه 1 تا 6 سی و یک، 7 تا 11 سی و اسفند در سال کبیسه سی و در غیر آن بیست و نه روز
        /// </summary>
        public static (DateTime dateFrom, DateTime dateTo) GetDateOfMonth(this string persianDate)
        {
            // The input must contain at least one "/" so that parts[1] exists, and the year and
            // month must form a valid Persian month, otherwise DateTime construction throws.
            var parts = persianDate.Trim().Split('/');
            var year = parts[0].ToInt();
            var month = parts[1].ToInt();
            var pc = new PersianCalendar();
            var dateFrom = new DateTime(year, month, 1, pc);
            // GetDaysInMonth gives the real month length, so "1402/12/05" yields the 1st of Esfand
            // through its 29th or 30th, depending on the leap year, both as Gregorian DateTime
            // values at midnight.
            var dateTo = new DateTime(year, month, pc.GetDaysInMonth(year, month), pc);
            return (dateFrom, dateTo);
        }

        /// <summary>
        /// تاریخ میلادی و ساعت "HH:mm" برای دستور SQL به شکل "yyyy/MM/dd HH:mm"
        /// </summary>
        public static string ConcatDateAndTime(this DateTime date, string time)
        {
            // An empty time becomes midnight, "00:00"; any other value is trimmed and appended
            // without checking its format.
            if (time.IsEmpty())
            {
                time = "00:00";
            }

            return date.ToString("yyyy/MM/dd", new CultureInfo("en-US")) + " " + time.Trim();
        }

        private static DateTimeType GetDateTimeType()
        {
            //'en' OR 'fa'
            var type = DateTimeType.Persian;
            // Only the exact name "en" selects Gregorian; "en-US", "fa" and every other culture
            // name fall back to Persian.
            if (CultureInfo.CurrentUICulture.Name == "en")
            {
                type = DateTimeType.Gregorian;
            }

            return type;
        }

        private static string GetDateTimeZone()
        {
            return string.Empty;
        }

        private static DateTime SetTimeZoneUser(DateTime date)
        {
            string timeZoneType = GetDateTimeZone();
            // An empty zone id or "Iran Standard Time" returns the date unchanged; any other id
            // converts from the machine's local zone into that zone.
            if (timeZoneType.IsEmpty() || timeZoneType == "Iran Standard Time")
            {
                return date;
            }

            TimeZoneInfo iran = TimeZoneInfo.FindSystemTimeZoneById(timeZoneType);
            return TimeZoneInfo.ConvertTime(date, TimeZoneInfo.Local, iran);
        }

        private static DateTime? GetGregorianDate(this string dateTime, bool isPersianDate)
        {
            if (dateTime.IsEmpty())
            {
                return null;
            }

            string timeZoneType = GetDateTimeZone();
            dateTime = dateTime.Trim();

            try
            {
                var hour = 0;
                var minute = 0;
                var second = 0;
                // Time parts are read at fixed offsets in "yyyy/MM/dd HH:mm:ss": "1402/07/15
                // 08:30", 16 characters long, gives hour 8 and minute 30, and the second stays 0
                // because the length is not above 18.
                if (dateTime.Length > 12)
                {
                    hour = dateTime.Substring(11, 2).ToInt();
                }
                if (dateTime.Length > 15)
                {
                    minute = dateTime.Substring(14, 2).ToInt();
                }
                if (dateTime.Length > 18)
                {
                    second = dateTime.Substring(17, 2).ToInt();
                }

                DateTime res;
                if (isPersianDate)
                {
                    // The same positions are used for the year, month and day in both calendars;
                    // with PersianCalendar the numbers are read as a Persian date and stored as
                    // the equivalent Gregorian DateTime.
                    res = new DateTime(dateTime.Substring(0,4).ToInt(), dateTime.Substring(5,2).ToInt(), dateTime.Substring(8,2).ToInt(),
                        hour, minute, second, 0, new PersianCalendar(), DateTimeKind.Local);
                }
                else
                {
                    res = new DateTime(dateTime.Substring(0,4).ToInt(), dateTime.Substring(5,2).ToInt(), dateTime.Substring(8,2).ToInt(),
                        hour, minute, second, 0, DateTimeKind.Local);
                }

                // This is the reverse of SetTimeZoneUser: a time given in the configured zone is
                // converted back to the machine's local zone.
                if (timeZoneType.IsEmpty() || timeZoneType == "Iran Standard Time")
                {
                    return res;
                }
                else
                {
                    TimeZoneInfo iran =
                        TimeZoneInfo.FindSystemTimeZoneById(timeZoneType);
                    return TimeZoneInfo.ConvertTime(res, iran, TimeZoneInfo.Local);
                }
            }
            catch
            {
                // Any failure, from a string too short, a part that is not a number or an
                // out-of-range date, gives null rather than an exception.
                return null;
            }
        }
    }
}
