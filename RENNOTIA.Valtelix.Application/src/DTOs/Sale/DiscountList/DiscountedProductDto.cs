/*
 * Links a product, and optionally a product property, to a named discount whose Amount is read
 * with the IsPercent flag and which runs from FromDate to ToDate.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.DiscountList;

public class DiscountedProductDto
{
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string ProductName { get; set; }
    public short Code { get; set; }
    public string Name { get; set; }
    public decimal Amount { get; set; }
    public bool IsPercent { get; set; }
    public DateTime FromDate { get; set; }
    public DateTime ToDate { get; set; }
}
