
/*
 * Service location with both a Code and an Id, optional subsidiary and detail accounts, province,
 * city and exemption, a required tax detail account with its group, and an optional state byte
 * with its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;

public sealed class ServiceLocationDto
{
    public int Code { get; set; }
    public int Id { get; set; }

    public string Name { get; set; }
    #region قسمت اختیاری
    public long? SubsidiaryAccountCode { get; set; }

    public string? SubsidiaryAccountName { get; set; }

    public long? DetailAccountCode { get; set; }

    public string? DetailAccountName { get; set; }

    /// <summary>
    /// ProvinceCode is a long while CityCode is an int.
    /// </summary>
    public long? ProvinceCode { get; set; }
    public string? ProvinceName { get; set; }

    public int? CityCode { get; set; }
    public string? CityName { get; set; }

    public decimal? Exemption { get; set; }
    #endregion

    /// <summary>
    /// Tax detail account fields are non-nullable, so unset numbers read as 0 and unset strings as
    /// null.
    /// </summary>
    public long TaxDetailAccountCode { get; set; }

    public string TaxDetailAccountName { get; set; }

    public long TaxDetailAccountId { get; set; }

    public long TaxDetailAccountGroupCode { get; set; }

    public string TaxDetailAccountGroupName { get; set; }

    public byte? State { get; set; }

    public string? StateName { get; set; }
}
