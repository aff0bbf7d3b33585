namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;


/// <summary>
/// Group account with a count of its child accounts.
/// </summary>
public class GroupAccountDto
{
    /// <summary>
    /// کد حساب کل 
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// عنوان فارسی
    /// </summary>
    public string? Name { get; set; }
    /// <summary>
    /// عنوان لاتین 
    /// </summary>
    public string? LatinName { get; set; }
    /// <summary>
    /// تعداد زیرشاخه‌ها
    /// </summary>
    public int ChildCount { get; set; }
}
