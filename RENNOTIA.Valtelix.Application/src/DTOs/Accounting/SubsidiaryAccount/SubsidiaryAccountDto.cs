using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Enums;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;


/// <summary>
/// Full subsidiary account view. AccountNature and DetailAccountGroups are nullable, so consumers
/// must handle accounts that have neither.
/// </summary>
public class SubsidiaryAccountDto
{
    /// <summary>
    /// شناسه یکتا
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// عنوان حساب معین
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// نام لاتین
    /// </summary>
    public string LatinName { get; set; }  
    /// <summary>
    /// ماهیت حساب
    /// </summary>
    public AccountNature? AccountNature { get; set; } 
    /// <summary>
    /// نام ماهیت حساب
    /// </summary>
    public string? AccountNatureName { get; set; }
    /// <summary>
    /// سال غیر فعال سازی
    /// </summary>
    public long? InactivateYear { get; set; }
    /// <summary>
    /// وضعیت فعال سازی حساب
    /// </summary>
    public string? ActiveStatus { get; set; }
    /// <summary>
    /// تفاصیل فعال شده
    /// </summary>
    public IEnumerable<DetailAccountGroupDto>? DetailAccountGroups { get; set; }
}
