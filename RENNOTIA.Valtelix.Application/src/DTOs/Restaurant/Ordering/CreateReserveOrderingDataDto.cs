/*
 * Reservation details with the date and hour range kept as strings. Type uses the OrderingType
 * enum, while the take-away and delivery types are plain bytes.
 */
using RENNOTIA.Valtelix.Application.Enums.Restaurant;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class CreateReserveOrderingDataDto
{
    public OrderingType Type { get; set; }
    public string? DateLocal { get; set; }
    public string? FromHour { get; set; }
    public string? ToHour { get; set; }
    public string? CeremonyType { get; set; }
    public short? GuestCount { get; set; }
    public string? Address { get; set; }
}
