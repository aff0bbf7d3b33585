/*
 * Describes first-inventory lines for a product. Each ProductFirstInventoryParamModel is one
 * store, unit and amount entry with an optional price and property code.
 * ProductFirstInventoryModel adds names and the main unit, and ProductFirstInventoryListParamModel
 * groups lines under one ProductId. Amount and AmountInMainUnit are separate values, and neither
 * is derived from the other here.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class ProductFirstInventoryParamModel
    {
        public long StoreCode { get; set; }
        public decimal Amount { get; set; }
        public decimal AmountInMainUnit { get; set; }
        public long UnitCode { get; set; }
        public decimal? Price { get; set; }
        public string Summery { get; set; }
        public long? PropertyCode { get; set; }
    }
    public class ProductFirstInventoryModel : ProductFirstInventoryParamModel
    {
        public string StoreName { get; set; }
        public string UnitName { get; set; }
        public string PropertyName { get; set; }
        public long MainUnitCode { get; set; }
        public string MainUnitName { get; set; }
    }

    public class ProductFirstInventoryListParamModel
    {
        public List<ProductFirstInventoryParamModel> ProductInventory { get; set; }
        public string ProductId { get; set; }
    }
}
