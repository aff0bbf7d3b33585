namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// A reservation header with a DateTime date, string hours, and an optional guest count and
/// audience code. Unlike ReserveOrderingParamDto, it has a Summary but no Type or Address.
/// </summary>
public class ReserveOrderingHeaderParamDto
{
    public DateTime Date { get; set; }
    public string? FromHour { get; set; }
    public string? ToHour { get; set; }
    public string? CeremonyType { get; set; }
    public short? GuestCount { get; set; }
    public string? Summary { get; set; }
    public long? AudienceCode { get; set; }
}
