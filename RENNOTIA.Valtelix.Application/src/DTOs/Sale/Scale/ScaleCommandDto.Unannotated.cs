/*
 * Holds the editable fields of a scale; unlike ScaleDto it has no Code and no AggregateFlag, so a
 * command cannot set either.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;

public class ScaleCommandDto
{
    public string Name { get; set; }
    public int? PrintFormat { get; set; }
    public int? BarcodeFormat { get; set; }
    public int Number { get; set; }
    public int Type { get; set; }
    public string Ip { get; set; }
    public int? WeightFlag { get; set; }
    public int? NumericFlag { get; set; }
}
