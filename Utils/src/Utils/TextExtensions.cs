using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Utils
{
    /// <summary>
    /// تبدیل ها و بررسی های پرکاربرد روی مقادیر (خالی بودن، تبدیل عدد، متن برای دستور SQL و ...)
    /// </summary>
    public static class TextExtensions
    {
        private static readonly CultureInfo En = CultureInfo.InvariantCulture;

        #region Empty

        /// <summary>
        /// متن خالی، فقط فاصله یا null
        /// </summary>
        public static bool IsEmpty(this string value) => string.IsNullOrWhiteSpace(value);

        public static bool IsNotEmpty(this string value) => !value.IsEmpty();

        /// <summary>
        /// null، DBNull، متن خالی و مجموعه بدون عضو خالی حساب می شوند
        /// </summary>
        public static bool IsEmpty(this object value)
        {
            switch (value)
            {
                case null:
                case DBNull:
                    return true;
                case string s:
                    return s.IsEmpty();
                case StringBuilder sb:
                    return sb.ToString().IsEmpty();
                case Microsoft.Extensions.Primitives.StringValues sv:
                    return sv.ToString().IsEmpty();
                case System.Xml.Linq.XAttribute xa:
                    return xa.Value.IsEmpty();
                case ICollection c:
                    return c.Count == 0;
                case IEnumerable e:
                    return !e.GetEnumerator().MoveNext();
                default:
                    return false;
            }
        }

        public static bool IsNotEmpty(this object value) => !value.IsEmpty();

        public static bool IsEmpty<T>(this IEnumerable<T> value) => value == null || !value.Any();

        public static bool IsNotEmpty<T>(this IEnumerable<T> value) => !value.IsEmpty();

        public static bool IsEmpty<T>(this T? value) where T : struct => !value.HasValue;

        public static bool IsNotEmpty<T>(this T? value) where T : struct => value.HasValue;

        public static bool IsEmpty(this Microsoft.Extensions.Primitives.StringValues value) => value.ToString().IsEmpty();

        public static bool IsNotEmpty(this Microsoft.Extensions.Primitives.StringValues value) => !value.IsEmpty();

        public static bool HasValue(this Guid value) => value != Guid.Empty;

        /// <summary>
        /// متن مقدار، برای null و DBNull متن خالی
        /// </summary>
        public static string ToStringEmpty(this object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }

            return Convert.ToString(value, En) ?? string.Empty;
        }

        /// <summary>
        /// اگر متن برابر compareValue باشد (null برابر متن خالی) replaceValue و در غیر این صورت خود متن
        /// </summary>
        public static string Iff(this string value, string compareValue, string replaceValue) => string.Equals(value ?? string.Empty, compareValue ?? string.Empty) ? replaceValue : value;

        #endregion

        #region Bool

        public static bool Not(this bool value) => !value;

        public static bool Not<T>(this T value, Func<T, bool> predicate) => !predicate(value);

        #endregion

        #region Number

        /// <summary>
        /// ارقام فارسی و عربی را لاتین، و جداکننده هزارگان و فاصله ها را حذف می کند
        /// </summary>
        private static string NormalizeNumber(string value)
        {
            var sb = new StringBuilder(value.Length);
            foreach (var ch in value.Trim())
            {
                if (ch >= '۰' && ch <= '۹')
                {
                    sb.Append((char)('0' + (ch - '۰')));
                }
                else if (ch >= '٠' && ch <= '٩')
                {
                    sb.Append((char)('0' + (ch - '٠')));
                }
                else if (ch == '٫')
                {
                    sb.Append('.');
                }
                else if (ch == ',' || ch == '٬' || ch == '،' || char.IsWhiteSpace(ch))
                {
                }
                else
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString();
        }

        private static bool TryGetDecimal(object value, out decimal result)
        {
            result = 0;
            switch (value)
            {
                case null:
                case DBNull:
                    return false;
                case bool b:
                    result = b ? 1 : 0;
                    return true;
                case string s:
                    s = NormalizeNumber(s);
                    return s.Length > 0 && decimal.TryParse(s, NumberStyles.Number | NumberStyles.AllowExponent, En, out result);
                case Enum e:
                    result = Convert.ToDecimal(Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType())), En);
                    return true;
                case IConvertible c:
                    try
                    {
                        result = c.ToDecimal(En);
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                default:
                    return decimal.TryParse(NormalizeNumber(value.ToString() ?? ""), NumberStyles.Number, En, out result);
            }
        }

        /// <summary>
        /// The value as T when it is one, else its number when that fits between min and max, else the default value
        /// </summary>
        private static T ToNumber<T>(object value, T defaultValue, decimal min, decimal max, Func<decimal, T> convert)
        {
            if (value is T t)
            {
                return t;
            }

            return TryGetDecimal(value, out var d) && d >= min && d <= max ? convert(d) : defaultValue;
        }

        /// <summary>
        /// تبدیل به عدد صحیح؛ اگر ممکن نباشد مقدار پیش فرض
        /// </summary>
        public static int ToInt(this object value, int defaultValue = 0) => ToNumber(value, defaultValue, int.MinValue, int.MaxValue, Convert.ToInt32);

        public static long ToLong(this object value, long defaultValue = 0) => ToNumber(value, defaultValue, long.MinValue, long.MaxValue, Convert.ToInt64);

        public static byte ToByte(this object value, byte defaultValue = 0) => ToNumber(value, defaultValue, byte.MinValue, byte.MaxValue, Convert.ToByte);

        /// <summary>
        /// Passes the value to func and returns its result, so a value can be turned into another inline.
        /// </summary>
        public static TResult To<T, TResult>(this T value, Func<T, TResult> func) => func(value);

        public static short ToShort(this object value, short defaultValue = 0) => ToNumber(value, defaultValue, short.MinValue, short.MaxValue, Convert.ToInt16);

        public static decimal ToDecimal(this object value, decimal defaultValue = 0)
        {
            return TryGetDecimal(value, out var d) ? d : defaultValue;
        }

        /// <summary>
        /// true/false، 1/0 و هر عدد غیر صفر؛ در غیر این صورت مقدار پیش فرض
        /// </summary>
        public static bool ToBool(this object value, bool defaultValue = false)
        {
            switch (value)
            {
                case null:
                case DBNull:
                    return defaultValue;
                case bool b:
                    return b;
                case string s:
                    s = s.Trim();
                    if (bool.TryParse(s, out var r))
                    {
                        return r;
                    }
                    if (s.Equals("on", StringComparison.OrdinalIgnoreCase) || s.Equals("yes", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                    if (s.Equals("off", StringComparison.OrdinalIgnoreCase) || s.Equals("no", StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                    break;
            }

            return TryGetDecimal(value, out var d) ? d != 0 : defaultValue;
        }

        #endregion

        #region Date

        /// <summary>
        /// تبدیل به تاریخ؛ متن با سال کمتر از 1700 تاریخ شمسی خوانده می شود
        /// </summary>
        public static DateTime? ToDateTime(this object value)
        {
            switch (value)
            {
                case null:
                case DBNull:
                    return null;
                case DateTime dt:
                    return dt;
                case DateTimeOffset dto:
                    return dto.LocalDateTime;
            }

            var text = NormalizeDigits(value.ToStringEmpty().Trim());
            if (text.IsEmpty())
            {
                return null;
            }

            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out var result) ||
                DateTime.TryParse(text, En, DateTimeStyles.AllowWhiteSpaces, out result))
            {
                if (result.Year < 1700)
                {
                    try
                    {
                        return new DateTime(result.Year, result.Month, result.Day, result.Hour, result.Minute, result.Second, result.Millisecond, new PersianCalendar());
                    }
                    catch
                    {
                        return null;
                    }
                }

                return result;
            }

            return null;
        }

        private static string NormalizeDigits(string value)
        {
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= '۰' && chars[i] <= '۹')
                {
                    chars[i] = (char)('0' + (chars[i] - '۰'));
                }
                else if (chars[i] >= '٠' && chars[i] <= '٩')
                {
                    chars[i] = (char)('0' + (chars[i] - '٠'));
                }
            }

            return new string(chars);
        }

        #endregion

        #region Sql

        /// <summary>
        /// مقدار برای نوشتن در متن دستور SQL: متن خالی به جای آن nullValue و در غیر این صورت N'...'
        /// </summary>
        public static string NullIf(this string value, string nullValue = "null")
        {
            if (value.IsEmpty())
            {
                return nullValue;
            }

            return "N'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// کد صفر یا منفی به جای آن nullValue
        /// </summary>
        public static string NullIf(this long value, string nullValue = "null") => value <= 0 ? nullValue : value.ToString(En);

        public static string NullIf(this long? value, string nullValue = "null") => value.HasValue ? value.Value.NullIf(nullValue) : nullValue;

        public static string NullIf(this int value, string nullValue = "null") => ((long)value).NullIf(nullValue);

        public static string NullIf(this int? value, string nullValue = "null") => value.HasValue ? ((long)value.Value).NullIf(nullValue) : nullValue;

        /// <summary>
        /// مانند NullIf ولی متن بدون کوتیشن برگردانده می شود
        /// </summary>
        public static string PureNullIf(this string value, string nullValue = "null") => value.IsEmpty() ? nullValue : value;

        /// <summary>
        /// اعضا با جداکننده؛ برای فهرست خالی متن null (برای IN (...) در SQL)
        /// </summary>
        public static string JoinNullIf<T>(this IEnumerable<T> values, string separator = ",")
        {
            var text = values.Join(separator);
            return text.IsEmpty() ? "null" : text;
        }

        #endregion

        #region String

        public static string Join<T>(this IEnumerable<T> values, string separator = ",")
        {
            if (values == null)
            {
                return string.Empty;
            }

            return string.Join(separator, values.Select(x => x.ToStringEmpty()));
        }

        /// <summary>
        /// length نویسه از چپ (اگر متن کوتاه تر باشد کل متن)
        /// </summary>
        public static string Left(this string value, int length)
        {
            if (value == null || length <= 0)
            {
                return string.Empty;
            }

            return value.Length <= length ? value : value[..length];
        }

        public static string Right(this string value, int length)
        {
            if (value == null || length <= 0)
            {
                return string.Empty;
            }

            return value.Length <= length ? value : value[^length..];
        }

        /// <summary>
        /// length نویسه از راست حذف می شود
        /// </summary>
        public static string RemoveRight(this string value, int length)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return length >= value.Length ? string.Empty : value[..^Math.Max(length, 0)];
        }

        /// <summary>
        /// length نویسه از چپ حذف می شود
        /// </summary>
        public static string RemoveLeft(this string value, int length)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return length >= value.Length ? string.Empty : value[Math.Max(length, 0)..];
        }

        public static bool EqualsIgnoreCase(this string value, string text) => string.Equals(value, text, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// ی و ک عربی به فارسی
        /// </summary>
        public static string ConvertArabicToPersian(this string value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Replace('ي', 'ی').Replace('ى', 'ی').Replace('ك', 'ک');
        }

        /// <summary>
        /// ی و ک فارسی به عربی
        /// </summary>
        public static string ConvertPersianToArabic(this string value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Replace('ی', 'ي').Replace('ک', 'ك');
        }

        public static string ToEncodingBase64String(this string value) => Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? string.Empty));

        public static string FromEncodingBase64String(this string value)
        {
            if (value.IsEmpty())
            {
                return string.Empty;
            }

            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(value));
            }
            catch (FormatException)
            {
                return value;
            }
        }

        #endregion

        #region Validation

        public static bool IsNumeric(this string value) => value.IsNotEmpty() && decimal.TryParse(NormalizeNumber(value), NumberStyles.Number, En, out _);

        /// <summary>
        /// ساعت به شکل HH:mm یا HH:mm:ss
        /// </summary>
        public static bool IsValidTime(this string value)
        {
            if (value.IsEmpty())
            {
                return false;
            }

            return TimeSpan.TryParseExact(NormalizeDigits(value.Trim()), new[] { @"hh\:mm", @"h\:mm", @"hh\:mm\:ss", @"h\:mm\:ss" }, En, out _);
        }

        /// <summary>
        /// شماره همراه ایران: 09 و 9 رقم (با +98 یا 0098 هم پذیرفته می شود)
        /// </summary>
        public static bool IsValidMobile(this string value)
        {
            if (value.IsEmpty())
            {
                return false;
            }

            return System.Text.RegularExpressions.Regex.IsMatch(NormalizeDigits(value.Trim()), @"^(\+98|0098|0)?9\d{9}$");
        }

        public static bool IsValidEmail(this string value)
        {
            if (value.IsEmpty())
            {
                return false;
            }

            return System.Text.RegularExpressions.Regex.IsMatch(value.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        #endregion

        #region Convert

        /// <summary>
        /// عدد با جداکننده هزارگان و decimalCount رقم اعشار، برای نمایش
        /// </summary>
        public static string ToNumber(this object value, int decimalCount = 0)
        {
            return value.ToDecimal().ToString("N" + Math.Max(decimalCount, 0), CultureInfo.GetCultureInfo("en-US"));
        }

        public static byte[] FromBase64(this string value) => value.IsEmpty() ? Array.Empty<byte>() : Convert.FromBase64String(value);

        /// <summary>
        /// متن base64 تصویر برای src تگ img
        /// </summary>
        public static string ToBase64Image(this string value)
        {
            if (value.IsEmpty() || value.StartsWith("data:", StringComparison.OrdinalIgnoreCase))
            {
                return value;
            }

            return "data:image/png;base64," + value;
        }

        /// <summary>
        /// بخش پیش از اولین جداکننده (اگر نباشد کل متن)
        /// </summary>
        public static string GetFirstPart(this string value, char separator)
        {
            if (value == null)
            {
                return null;
            }

            var index = value.IndexOf(separator);
            return index < 0 ? value : value[..index];
        }

        /// <summary>
        /// جایگذاری @@نام در متن پیام با مقدار آن؛ جای خالی های بی مقدار پاک می شوند
        /// </summary>
        public static string ReplaceMessage<TValue>(this string message, IDictionary<string, TValue> values)
        {
            if (message == null)
            {
                return null;
            }

            foreach (var item in values.OrderByDescending(x => x.Key.Length))
            {
                message = message.Replace("@@" + item.Key, item.Value.ToStringEmpty());
            }

            return System.Text.RegularExpressions.Regex.Replace(message, @"(?<!\w)@@\w+", "");
        }

        public static TAttribute GetAttributeOfType<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            var member = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            return member == null ? null : (TAttribute)Attribute.GetCustomAttribute(member, typeof(TAttribute), false);
        }

        /// <summary>
        /// فهرست رکوردها (نام ستون و مقدار) به جدول؛ ستون ها از کلیدهای همه رکوردها
        /// </summary>
        public static System.Data.DataTable ToDataTable(this IEnumerable<IDictionary<string, object>> rows)
        {
            var table = new System.Data.DataTable();
            var list = rows?.ToList() ?? new List<IDictionary<string, object>>();
            foreach (var key in list.SelectMany(x => x.Keys).Distinct())
            {
                var type = list.Select(x => x.TryGetValue(key, out var v) ? v : null).FirstOrDefault(v => v != null && v is not DBNull)?.GetType() ?? typeof(object);
                table.Columns.Add(key, Nullable.GetUnderlyingType(type) ?? type);
            }

            foreach (var row in list)
            {
                var dataRow = table.NewRow();
                foreach (var item in row)
                {
                    dataRow[item.Key] = item.Value ?? DBNull.Value;
                }

                table.Rows.Add(dataRow);
            }

            return table;
        }

        /// <summary>
        /// رونوشت کامل (عمیق) شی به نوع T با ویژگی های هم نام (از راه JSON)
        /// </summary>
        public static T MappingModel<T>(this object model)
        {
            if (model == null)
            {
                return default;
            }

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(model, new Newtonsoft.Json.JsonSerializerSettings { ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore }));
        }

        /// <summary>
        /// رونوشت هر عضو فهرست به نوع T؛ فهرست null فهرست خالی می دهد
        /// </summary>
        public static List<T> MappingModelList<T>(this IEnumerable model) => model == null ? new List<T>() : model.MappingModel<List<T>>() ?? new List<T>();

        /// <summary>
        /// باز کردن متن escape شده (مانند unescape در جاوااسکریپت): %uXXXX و %XX به نویسه؛ %XX های پشت سر هم UTF-8 خوانده می شوند
        /// </summary>
        public static string Unescape(this string value)
        {
            if (value.IsEmpty() || !value.Contains('%'))
            {
                return value;
            }

            value = System.Text.RegularExpressions.Regex.Replace(value, "%u([0-9a-fA-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            return Uri.UnescapeDataString(value);
        }

        #endregion

        #region Hidden strings

        /// <summary>
        /// متن پنهان شده برنامه؛ مقدار همان گونه که داده شده برگردانده می شود
        /// </summary>
        public static string DecodeStringDotNet(this string value) => value;

        /// <summary>
        /// متن پنهان شده برنامه؛ مقدار همان گونه که داده شده برگردانده می شود
        /// </summary>
        public static string CodeStringDotNet(this string value) => value;

        #endregion
    }
}
