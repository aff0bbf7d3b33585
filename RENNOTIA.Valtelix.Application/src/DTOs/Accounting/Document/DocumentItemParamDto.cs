using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

/// <summary>
/// One voucher row. Debit and credit are nullable in both base and foreign currency, so a row may
/// carry either side alone.
/// </summary>
public class DocumentItemParamDto
{
    /// <summary>
    /// شماره ردیف سند
    /// </summary>
    public int Index { get; set; }
    /// <summary>
    /// شرح ردیف سند
    /// </summary>
    public string? Summary { get; set; }
    /// <summary>
    /// مبلغ بدهکار بر حسب پول پایه
    /// </summary>
    public decimal? Debit { get; set; }
    /// <summary>
    /// مبلغ بستانکار بر حسب پول پایه
    /// </summary>
    public decimal? Credit { get; set; }
    /// <summary>
    /// کد رهگیری سند
    /// </summary>
    public string? TrackingCode { get; set; }
    /// <summary>
    /// تاریخ رهگیری
    /// </summary>
    public string? TrackingDate { get; set; }
    /// <summary>
    /// مبلغ بدهکار بر حسب ارز انتخابی
    /// </summary>
    public decimal? CurrencyDebit { get; set; }
    /// <summary>
    /// مبلغ بستانکار بر حسب ارز انتخابی
    /// </summary>
    public decimal? CurrencyCredit { get; set; }
    /// <summary>
    /// شناسه یکتای ارز انتخابی
    /// </summary>
    public long CurrencyTypeCode { get; set; }
    /// <summary>
    /// نرخ ارز تسعیر
    /// </summary>
    public decimal CurrencyRate { get; set; }
    /// <summary>
    /// کلید ارتباط با سند مرتبط
    /// </summary>
    public string? ReferenceKey { get; set; }
    /// <summary>
    /// جدول ارتباط با سند مرتبط
    /// </summary>
    public string? ReferenceTable { get; set; }
    /// <summary>
    /// شناسه حساب پاس شده از سند بعدی
    /// خاصیت داخلی برای ایجاد ردیف‌های اسناد تفصیلی و ایجاد اسناد هزینه‌ها
    /// </summary> 
    public AccountParamDto Account { get;  set; }
    /// <summary>
    /// شناسه یکتای ردیف سند
    /// </summary>
    public long? Code { get; set; }
}
