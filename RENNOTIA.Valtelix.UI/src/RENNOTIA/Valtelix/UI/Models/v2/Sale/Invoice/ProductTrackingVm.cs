/*
 * Holds tracking code, serial number, and tracking and expiry dates, all as optional strings.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

public sealed class ProductTrackingVm
{
    public string? TrackingCode { get; set; }

    public string? TrackingDate { get; set; }

    public string? ExpireDate { get; set; }

    public string? SerialNumber { get; set; }
}
