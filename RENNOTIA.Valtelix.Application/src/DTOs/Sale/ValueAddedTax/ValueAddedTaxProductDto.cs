/*
 * Holds a product's identifiers with its tax and toll values, an in-price tax flag, a document
 * type code and a from-date.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;

public class ValueAddedTaxProductDto {
    public long ProductCode { get; set; }
    public string ProductName { get; set; }

    public string ProductId { get; set; }
    public bool ProductTaxInPrice { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public short DocumentTypeCode { get; set; }
    public DateTime FromDate { get; set; }
    public byte Code { get; set; }
}
