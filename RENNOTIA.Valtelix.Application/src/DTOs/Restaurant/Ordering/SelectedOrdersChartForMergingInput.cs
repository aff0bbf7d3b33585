namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds a list of serial numbers that starts empty rather than null.
/// </summary>
public class SelectedOrdersChartForMergingInput
{
    public List<long> SerialNumbers { get; set; } = [];
}
