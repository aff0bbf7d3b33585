/*
 * Groups the filters for a product cardex query: a product id, optional store and unit codes, a
 * string date range and an optional year range.
 */
using RENNOTIA.Valtelix.UI.Utils;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class ProductCardexParamModel
    {
        public string ProductId { get; set; }
        public long? StoreCode { get; set; }
        public long? UnitCode { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long? FromYear { get; set; }
        public long? ToYear { get; set; }

    }
}
