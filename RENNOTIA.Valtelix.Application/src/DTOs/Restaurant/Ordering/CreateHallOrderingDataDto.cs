namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds an optional table code and guest count, matching HallOrderingParamDto field for field.
/// </summary>
public class CreateHallOrderingDataDto
{
    public short? TableCode { get; set; }
    public short? GuestCount { get; set; }
}
