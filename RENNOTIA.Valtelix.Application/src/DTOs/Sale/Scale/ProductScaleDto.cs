/*
 * Carries a product as seen by a scale: its code and name, a barcode type number, a weight and a
 * quantity.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;

public class ProductScaleDto
{
    public long ProductCode { get; set; }
    public string ProductName { get; set; } = null!;
    public int BarcodeType { get; set; }
    public decimal Weight { get; set; }
    public decimal Qty { get; set; }
}
