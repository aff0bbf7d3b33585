/*
 * Describes one logged action on a record: who did it and from where, and which table, form and
 * entity it touched. It also holds the action type, the outcome, and timestamps as both a DateTime
 * and Persian date and time strings. Changed values can travel as raw JsonData text or as field
 * lists: KeyValue for plain pairs, and Data for old and new values side by side. IsSuccess starts
 * true, so a log built without setting it reads as a successful save.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Shared.Common.Models
{
    public class RecordLogDto
    {
        /// <summary>
        /// شماره سریال ردیف
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// کد کاربر انجام دهنده عملکرد
        /// </summary>
        public long? UserCode { get; set; }

        /// <summary>
        /// نام کاربر انجام دهنده عملکرد
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// مرورگر کاربر
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// آی پی کاربر
        /// </summary>
        public string UserIp { get; set; }

        /// <summary>
        /// آدرس درخاست
        /// </summary>
        public string RequestUrl { get; set; }

        /// <summary>
        /// جدول مرتبط
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// نام فرم
        /// </summary>
        public string FormName { get; set; }

        /// <summary>
        /// نام کلاس موجودیت
        /// </summary>
        public string EntityName { get; set; }

        public string MethodTitle { get; set; }

        /// <summary>
        /// شماره ردیف در جدول لاگ
        /// </summary>
        public Guid? RecordId { get; set; }

        /// <summary>
        /// Nullable like RecordId, so a record with no parent can leave it unset.
        /// </summary>
        public Guid? ParentRecordId { get; set; }

        public string JsonData { get; set; }

        /// <summary>
        /// نوع کار انجام شده
        /// </summary>
        public int ActionType { get; set; }

        /// <summary>
        /// عنوان عملکرد 
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// متن خطا
        /// </summary>
        public string StackTrace { get; set; }

        /// <summary>
        /// کد شعبه کاربر انجام دهنده عملکرد
        /// </summary>
        public int Zctl { get; set; }

        /// <summary>
        /// نوع حساب کاربر انجام دهنده عملکرد
        /// </summary>
        public string AccountType { get; set; }

        /// <summary>
        /// تاریخ اعمال تغییر
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// تاریخ هجری اعمال تغییر
        /// </summary>
        public string PersianDate { get; set; }

        /// <summary>
        /// زمان اعمال تغییر
        /// </summary>
        public string PersianTime { get; set; }

        /// <summary>
        /// نام دیتابیس جاری
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Field name and value pairs only; unlike Data, it holds no modified value.
        /// </summary>
        public List<KeyValueData> KeyValue { get; set; }

        /// <summary>
        /// Each entry keeps a field's value and its ModifiedValue together, so one item shows a
        /// change.
        /// </summary>
        public List<JsonData> Data { get; set; }

        public int __Rc { get; set; }

        /// <summary>
        /// آیا عملیات ذخیره با موفقیت بوده ؟
        /// </summary>
        public bool IsSuccess { get; set; } = true;
    }

    /// <summary>
    /// Pair used by KeyValue; Value is object, so any boxed type can be stored.
    /// </summary>
    public class KeyValueData
    {
        public string FieldName { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// Entry used by Data; Value and ModifiedValue are both object and may hold different types.
    /// </summary>
    public class JsonData
    {
        public string FieldName { get; set; }
        public object Value { get; set; }
        public object ModifiedValue { get; set; }
    }
}
