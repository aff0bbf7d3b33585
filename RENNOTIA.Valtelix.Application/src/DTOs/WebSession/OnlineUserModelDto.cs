using System;

namespace RENNOTIA.Valtelix.Application.DTOs.WebSession;

/// <summary>
/// مدل نمایشی برای نمایش کاربران آنلاین (DTO برای نمایش در Grid)
/// </summary>
public class OnlineUserModelDto
{
    /// <summary>
    /// شماره جلسه
    /// </summary>
    public string? SessionId { get; set; }

    /// <summary>
    /// شناسه یکتا کاربر
    /// </summary>
    public string UniqueId { get; set; }

    /// <summary>
    /// نام کاربر
    /// </summary>
    public string? UserName { get; set; }

    /// <summary>
    /// شماره کاربری
    /// </summary>
    public long UserCode { get; set; }


    /// <summary>
    /// نام شرکت
    /// </summary>
    public string? CompanyName { get; set; }

    /// <summary>
    /// نام دیتابیس فعال
    /// </summary>
    public string? DbName { get; set; }

    /// <summary>
    /// زمان ورود
    /// </summary>
    public DateTime LoginDateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// زمان ورود به وقت محلی
    /// </summary>
    public string LoginDateTimeLocal { get; set; }

    /// <summary>
    /// مدت زمان فعال بودن
    /// </summary>
    public string Duration { get; set; }


    /// <summary>
    /// محیط فعال کاربر
    /// </summary>
    public string? DeviceName { get; set; }

    /// <summary>
    /// مسیر عکس کاربر
    /// </summary>
    public string UserImageFolderPath { get; set; }

    /// <summary>
    /// Has no description, unlike the other properties in this class.
    /// </summary>
    public string? LockSerial { get; set; }
}
