/*
 * Compact audience entry with contact, address, zone and shipping cost.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience;

public class AudienceItemDto
{
    public long Code { get; set; }

    public string Name { get; set; } = null!;

    public string? MobileNo { get; set; }

    public string? Email { get; set; }

    /// <summary>
    /// Non-nullable here, unlike the header's ZoneCode, so an entry without a zone reads 0;
    /// ShippingCost likewise defaults to 0.
    /// </summary>
    public long ZoneCode { get; set; }

    public string ZoneName { get; set; } = null!;

    public decimal ShippingCost { get; set; }

    public string? Address { get; set; }

    public string? Tel { get; set; }

    public string? NationalCode { get; set; }
}
