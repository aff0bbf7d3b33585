namespace Utils
{
    /// <summary>
    /// نوع تقویم نمایش تاریخ کاربر: شمسی (جلالی) یا میلادی
    /// </summary>
    public enum DateTimeType
    {
        Persian = 0,
        Shamsi = Persian,
        Jalali = Persian,
        JalaliPersian = Persian,
        Gregorian = 1,
        Miladi = Gregorian
    }
}
