namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds only a take-away Type as a byte, with no enum limiting its values.
/// </summary>
public class CreateTakeAwayOrderingDataDto
{
    public byte Type { get; set; }
}
