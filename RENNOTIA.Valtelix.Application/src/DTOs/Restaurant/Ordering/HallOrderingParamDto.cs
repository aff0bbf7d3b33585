namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds a nullable table code and guest count.
/// </summary>
public class HallOrderingParamDto
{
    public short? TableCode { get; set; }
    public short? GuestCount { get; set; }
}
