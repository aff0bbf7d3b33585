/*
 * Reservation input with a DateTime date, string hours and an OrderingType.
 * CreateReserveOrderingDataDto carries the date as a local string instead.
 */
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class ReserveOrderingParamDto
{
    public DateTime Date { get; set; }
    public string? FromHour { get; set; }
    public string? ToHour { get; set; }
    public string? CeremonyType { get; set; }
    public short? GuestCount { get; set; }
    public string? Address { get; set; }
    public OrderingType Type { get; set; }
}
