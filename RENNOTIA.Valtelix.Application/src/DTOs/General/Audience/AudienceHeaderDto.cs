/*
 * Holds an audience record's contact, address, grouping and account fields as settable properties,
 * with no logic of its own; AudienceDto extends it with a picture. Code properties sit beside name
 * strings (GroupCode and GroupName, CityCode and CityName, ZoneCode and ZoneName,
 * DetailAccountCode and DetailAccountName). Nothing here keeps each pair in step, so whoever fills
 * the object must set both.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience;

public class AudienceHeaderDto
{
    /// <summary>
    /// Declared non-nullable but starts as null through null!, so it stays null until assigned; the
    /// same holds for every string here set to null!.
    /// </summary>
    public string FirstName { get; set; } = null!;

    public string LastName { get; set; } = null!;

    /// <summary>
    /// Kept as text, not a DateTime, and no format is checked here.
    /// </summary>
    public string? BirthDate { get; set; }

    public long GroupCode { get; set; }

    public string? Tozihat { get; set; }

    public string? Summary { get; set; }

    public string? Tel { get; set; }

    public string? Tel2 { get; set; }

    public string? Tel3 { get; set; }

    public string? MobileNo { get; set; }

    public string? MobileNo2 { get; set; }

    public string? Email { get; set; }

    public long? CityCode { get; set; }

    public string? PostalCode { get; set; }

    public string? Address { get; set; }

    public string? EconomicCode { get; set; }

    public string? NationalCode { get; set; }

    public bool IsPrivate { get; set; }

    public long Code { get; set; }

    public long ProvinceCode { get; set; }

    public string ProvinceName { get; set; } = null!;

    public string CityName { get; set; } = null!;

    public string GroupName { get; set; } = null!;

    public string TypeName { get; set; } = null!;

    public string Name { get; set; } = null!;

    public string RegDateLocal { get; set; } = null!;

    public bool IsActive { get; set; }

    public short Type { get; set; }

    public int? CountryCode { get; set; }

    public string CountryName { get; set; } = null!;

    public long? ZoneCode { get; set; }

    public string ZoneName { get; set; } = null!;

    /// <summary>
    /// Lat and Lng are nullable floats, so a missing position is null rather than zero.
    /// </summary>
    public float? Lat { get; set; }

    public float? Lng { get; set; }

    public long DetailAccountCode { get; set; }

    public string DetailAccountName { get; set; } = null!;

    public long DetailAccountGroupCode { get; set; }

    public string DetailAccountGroupName { get; set; } = null!;
}
