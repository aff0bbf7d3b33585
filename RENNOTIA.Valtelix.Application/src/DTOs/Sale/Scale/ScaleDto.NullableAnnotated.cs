/*
 * Holds one scale's stored settings. Name and Ip start as null despite their non-null
 * declarations, and the format and flag values stay null when not supplied.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;

public class ScaleDto
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public int? PrintFormat { get; set; }
    public int? BarcodeFormat { get; set; }
    public int Number { get; set; }
    public int Type { get; set; }
    public string Ip { get; set; } = null!;
    public int? WeightFlag { get; set; }
    public int? NumericFlag { get; set; }
    public int? AggregateFlag { get; set; }
}
