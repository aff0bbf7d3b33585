/*
 * Pairs price list entries with product inventory entries in one sealed payload; either sequence
 * stays null if it is never assigned.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

namespace RENNOTIA.Valtelix.UI.Models.Webhook
{
    public sealed class ProductWebhookModel
    {
        public IEnumerable<PriceListDto> Prices { get; set; }
        public IEnumerable<ProductInventoryDto> Inventories { get; set; }
    }
}
