namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds a string code and name with an integer AvgMinutes.
/// </summary>
public class OrderingTimeDto
{
    public string? Code { get; set; }
    public string? Name { get; set; }
    public int AvgMinutes { get; set; }
}
