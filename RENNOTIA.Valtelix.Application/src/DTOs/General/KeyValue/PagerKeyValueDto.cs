namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

/// <summary>
/// Holds an optional from number and to number; either may be null.
/// </summary>
public class PagerKeyValueDto
{
    public int? FromNumber { get; set; }
    public int? ToNumber { get; set; }
}
