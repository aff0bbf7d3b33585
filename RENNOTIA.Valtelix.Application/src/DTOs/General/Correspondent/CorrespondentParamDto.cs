/*
 * Correspondent input: name, role flags, six price-list access flags, contact and address data,
 * picture bytes, credit limit, location and an optional Code; CorrespondentDto and
 * CorrespondentByListParamDto build on it.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public class CorrespondentParamDto
{
    public string FirstName { get; set; } = null!;
    public string LastName { get; set; } = null!;
    public string? BirthDate { get; set; }
    public long GroupCode { get; set; }
    public string? Summary { get; set; }
    /// <summary>
    /// AccessPrice1 through AccessPrice6 are independent flags; nothing here limits how many can be
    /// true at once.
    /// </summary>
    public bool AccessPrice1 { get; set; }
    public bool AccessPrice2 { get; set; }
    public bool AccessPrice3 { get; set; }
    public bool AccessPrice4 { get; set; }
    public bool AccessPrice5 { get; set; }
    public bool AccessPrice6 { get; set; }
    public bool IsMarketer { get; set; }
    public bool IsCustomer { get; set; }
    public bool IsSupplier { get; set; }
    public bool IsPersonnel { get; set; }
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
    public string? BankAccountNumber { get; set; }
    public byte[]? PicThumb { get; set; }
    public decimal? MaxDebit { get; set; }
    public bool IsActive { get; set; }
    public short Type { get; set; }
    public int? CountryCode { get; set; }
    public long? ZoneCode { get; set; }
    public float? Lat { get; set; }
    public float? Lng { get; set; }
    /// <summary>
    /// Nullable, so an input can arrive without a code.
    /// </summary>
    public long? Code { get; set; }
    /// <summary>
    /// Defaults to true, so duplicate validation is requested unless a caller sets it to false.
    /// </summary>
    public bool RequireDuplicateValidation { get; set; } = true;
}
