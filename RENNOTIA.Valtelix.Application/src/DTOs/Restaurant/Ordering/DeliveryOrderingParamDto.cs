namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Delivery input with one nullable DateTime in place of date and time strings. The other fields
/// match CreateDeliveryOrderingDataDto.
/// </summary>
public class DeliveryOrderingParamDto
{
    public DateTime? DeliveryDateTime { get; set; }
    public byte Type { get; set; }
    public string? Address { get; set; }
    public string? Summary { get; set; }
    public float? Lat { get; set; }
    public float? Lng { get; set; }
    public decimal CourierShareAmount { get; set; }
    public long? ZoneCode { get; set; }  
}
