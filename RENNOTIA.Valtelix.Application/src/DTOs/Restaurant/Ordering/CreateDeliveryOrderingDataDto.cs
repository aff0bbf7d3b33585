/*
 * Delivery details with the date and time as separate strings. DeliveryOrderingParamDto holds them
 * as one nullable DateTime instead. Coordinates and zone are optional.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class CreateDeliveryOrderingDataDto
{
    public string? DeliveryDateLocal { get; set; }
    public string? DeliveryTime { get; set; }
    public byte Type { get; set; }
    public string? Address { get; set; }
    public string? Summary { get; set; }
    public float? Lat { get; set; }
    public float? Lng { get; set; }
    public decimal CourierShareAmount { get; set; }
    public long? ZoneCode { get; set; }
}
