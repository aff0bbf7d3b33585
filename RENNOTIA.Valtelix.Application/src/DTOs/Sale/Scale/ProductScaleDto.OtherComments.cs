/*
 * Pairs a product code and name with a barcode type, weight and quantity for one scale item.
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
