/*
 * Input for a price calculation: base price, discount, tax and toll percentages, and an optional
 * product key.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Calculator;

public class CalculatorDto
{
    public decimal Price { get; set; }
    public decimal Discount { get; set; }
    public decimal TaxPercent { get; set; }
    public decimal TollPercent { get; set; }
    public string? ProductKey { get; set; }
}
