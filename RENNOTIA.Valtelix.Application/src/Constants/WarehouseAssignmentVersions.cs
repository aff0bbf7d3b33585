namespace RENNOTIA.Valtelix.Application.Constants;

/// <summary>
/// نسخه ی فعال سناریوی تخصیص انبار به آیتم های کد امتیازی سلف سرویس.
/// </summary>
public static class WarehouseAssignmentVersions
{
    /// <summary>نسخه ی فعال سیستم.</summary>
    public const int Current = 2;

    /// <summary>
    /// برچسب یکپارچه ی لاگ فایل برای تمام رخدادهای تخصیص انبار به کد امتیازی
    /// در سناریوی v2. با این برچسب می توان همه ی اسکن ها (موفق / ناموفق /
    /// تخصیص به فاکتور فرزند / خطا) را در فایل های لاگ با یک جستجوی ساده یافت.
    /// </summary>
    public const string LogTag = "WAV2";
}
