/*
 * Full correspondent view: every input field from CorrespondentParamDto plus account, balance,
 * currency, location and group names, and registration date; sealed.
 */
using RENNOTIA.Shared.Common.Models;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public sealed class CorrespondentDto : CorrespondentParamDto
{
    /// <summary>
    /// Hides the base class's nullable Code, so reading through a CorrespondentParamDto reference
    /// gets the base long? property instead and the two values can differ.
    /// </summary>
    public long Code { get; set; }

    public long DetailAccountCode { get; set; }
    public long DetailAccountId { get; set; }
    
    public string DetailAccountName { get; set; } = null!;

    public long DetailAccountGroupCode { get; set; }
    
    public string DetailAccountGroupName { get; set; } = null!;

    public long ProvinceCode { get; set; }
    public string ProvinceName { get; set; } = null!;

    public string CityName { get; set; } = null!;

    public string GroupName { get; set; } = null!;

    public bool HasPicThumb { get; set; }

    /// <summary>
    /// Debit and Credit are nullable, so an account with no balance reads as null, not zero.
    /// </summary>
    public decimal? Debit { get; set; }

    public decimal? Credit { get; set; }

    public int DetailAccountCurrencyDecimalCount { get; set; }

    public string TypeName { get; set; } = null!;

    public string DetailAccountCurrencyName { get; set; } = null!;

    public long DetailAccountCurrencyCode { get; set; }

    public string Name { get; set; } = null!;

    public string RegDateLocal { get; set; } = null!;

    public string CountryName { get; set; } = null!;

    public string? Tozihat { get; set; }

    public bool IsAudience { get; set; }
}
