/*
 * Holds a shopping basket: a list of product lines plus service, delivery and tip fees. Each
 * BasketProduct and each ChangedModifier builds a ProductKey that joins ProductCode, the sorted
 * modifier codes and Description with underscores. A basket line and a modifier change with the
 * same product, the same modifier set in any order and the same description therefore produce
 * equal keys.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using System.Collections.Generic;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class Basket
    {
        public List<BasketProduct> Products { get; set; } = new ();
        public decimal ServiceFee { get; set; }
        public decimal DeliveryFee { get; set; }
        public decimal TipFee { get; set; }
    }
    public class BasketProduct
    {
        public long Code { get; set; }
        public int Id { get; set; }

        public long ProductCode { get; set; }
        public string ProductName { get; set; }
        public long? StoreCode { get; set; }
        public string StoreName { get; set; }
        public List<short> ModifierCode { get; set; } = new();
        public decimal Price { get; set; }
        public string Image { get; set; }
        public decimal TaxPrice { get; set; }
        public decimal Tax { get; set; }
        public decimal Toll { get; set; }
        public decimal Discount { get; set; }
        public decimal Qty { get; set; }
        public string Description { get; set; }
        public bool IsLast { get; set; }
        public string ProductKey
        {
            get
            {
                // Example: ProductCode 12, ModifierCode [5,2] and a null Description give
                // "12_2,5_". A null ModifierCode list throws in GetNormalize when Count is read.
                return $"{ProductCode}_{GetNormalize(ModifierCode)}_{Description ?? ""}";
            }
        }
        private string GetNormalize(List<short> data)
        {
            // Sorting puts [5,2] and [2,5] into the same order, so both give "2,5".
            if (data.Count == 0) return "";
            return string.Join(',', data.Order());
        }

        public decimal SumPrice { get; set; }

        public ChangedModifier NewModifier { get; set; } = new();
        public bool IsPrimary { get; set; } = true;
        public BasketActionSource BasketSource { get; set; } = BasketActionSource.BasketPage;
        public List<ProductUnitDto> Units { get; set; } = new();
        public bool HasAutoOpenModifier { get; set; }
    }

    public class ChangedModifier
    {
        public long RowNo { get; set; }
        public decimal Qty { get; set; }
        public string NewModifierCode { get; set; }
        public string Description { get; set; }
        public long ProductCode { get; set; }
        public string ProductKey
        {
            get
            {
                // Uses the same key layout as BasketProduct, so the two keys can be compared
                // directly.
                return $"{ProductCode}_{GetNormalize(NewModifierCode)}_{Description ?? ""}";
            }
        }
        private string GetNormalize(string data)
        {
            if (string.IsNullOrEmpty(data)) return "";
            // The text "5,2" is wrapped as "[5,2]", parsed as a JSON short array and sorted to
            // "2,5". Text that is not a comma list of short values makes Deserialize throw.
            return string.Join(',', System.Text.Json.JsonSerializer.Deserialize<short[]>("["+ data +"]").Order());
        }
    }
}
