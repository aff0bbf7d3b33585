namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;

/// <summary>
/// Input for creating or editing a group account. Both names are optional.
/// </summary>
public class GroupAccountParamDto
{
    /// <summary>
    /// شناسه یکتا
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

}
