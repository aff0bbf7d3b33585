/*
 * Returns a stored scale with its long Code. Print, barcode and flag settings are nullable ints,
 * so null marks one left unset, while Number and Type always hold a value.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;

public class ScaleDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public int? PrintFormat { get; set; }
    public int? BarcodeFormat { get; set; }
    public int Number { get; set; }
    public int Type { get; set; }
    public string Ip { get; set; }
    public int? WeightFlag { get; set; }
    public int? NumericFlag { get; set; }
    public int? AggregateFlag { get; set; }
}
