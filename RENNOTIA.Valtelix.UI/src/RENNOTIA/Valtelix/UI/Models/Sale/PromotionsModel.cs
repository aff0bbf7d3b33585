/*
 * Holds one promotion row for a product: its identifiers plus an optional sales quantity,
 * promotional quantity and percent.
 */
namespace RENNOTIA.Valtelix.UI.Models.Sale
{
    public class PromotionsModel
    {
        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public int? SalesQty { get; set; }
        public int? PromoQty { get; set; }
        public decimal? Percent { get; set; }
    }
}
