/*
 * Correspondent pick-list entry: inherited CodeNameModel members plus detail account, currency,
 * group, contact, zone and shipping cost fields; sealed.
 */
using RENNOTIA.Valtelix.Application.Models;
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public sealed class CorrespondentItemDto : CodeNameModel
{
    public long DetailAccountId { get; set; }

    public long DetailAccountCode { get; set; }

    public string DetailAccountName { get; set; } = null!;

    public long DetailAccountCurrencyCode { get; set; }

    public int DetailAccountCurrencyDecimalCount { get; set; }

    public long DetailAccountGroupCode { get; set; }

    public string? MobileNo { get; set; }

    public string? Address { get; set; }

    public string? Email { get; set; }

    /// <summary>
    /// ZoneCode is non-nullable, so an entry without a zone reads 0; ShippingCost likewise defaults
    /// to 0.
    /// </summary>
    public long ZoneCode { get; set; }

    public string ZoneName { get; set; } = null!;

    public decimal ShippingCost { get; set; }

    public string? NationalCode { get; set; }

    public string? Tel { get; set; }
}
