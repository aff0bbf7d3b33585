namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds only a byte Type, the same shape as CreateTakeAwayOrderingDataDto.
/// </summary>
public class TakeAwayOrderingParamDto
{
    public byte Type { get; set; }
}
