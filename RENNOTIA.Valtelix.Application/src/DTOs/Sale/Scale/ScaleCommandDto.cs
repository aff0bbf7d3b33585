/*
 * Holds the writable scale settings. It has the same members as ScaleDto except Code and
 * AggregateFlag, so copying into ScaleDto leaves those two at their defaults.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;

public class ScaleCommandDto
{
    public string Name { get; set; } = null!;
    public int? PrintFormat { get; set; }
    public int? BarcodeFormat { get; set; }
    public int Number { get; set; }
    public int Type { get; set; }
    public string Ip { get; set; } = null!;
    public int? WeightFlag { get; set; }
    public int? NumericFlag { get; set; }
}
