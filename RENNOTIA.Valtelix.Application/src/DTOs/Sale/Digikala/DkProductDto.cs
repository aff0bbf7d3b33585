/*
 * Holds the stock figures, order limit, lead time and category name for one product, with the
 * stock figures kept as decimals.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Digikala;

public class DkProductDto
{
    public decimal SellerStock { get; set; }
    public decimal DkStock { get; set; }
    public string CategoryNameFa { get; set; }
    public decimal OrderLimit { get; set; }
    public int DkLeadTime { get; set; }
    public decimal SellingStock { get; set; }
}
