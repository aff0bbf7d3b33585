/*
 * Describes a product's opening inventory per store. Each param row holds the amount in the chosen
 * unit and in the main unit, with an optional price and property. The model adds display names,
 * and the list wrapper sends many rows for one ProductId.
 */
using System.Text.Json.Serialization;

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

        //<!--Optional--> 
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
