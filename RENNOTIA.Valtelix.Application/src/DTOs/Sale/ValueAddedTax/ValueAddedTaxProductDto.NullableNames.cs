/*
 * Holds a product's tax and toll for a short document type code from a given date, with a
 * ProductTaxInPrice flag. Code is a byte, so it holds only 0 to 255.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;

public class ValueAddedTaxProductDto
{
    public long ProductCode { get; set; }
    public string? ProductName { get; set; }
    public string? ProductId { get; set; }
    public bool ProductTaxInPrice { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public short DocumentTypeCode { get; set; }
    public DateTime FromDate { get; set; }
    public byte Code { get; set; }
}
