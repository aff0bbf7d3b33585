/*
 * Extends the product turnover row with nullable account codes. They come in Moain and Tafsil
 * pairs for final price, stock, in/out and customer, plus a second customer Tafsil code and a
 * shopping center Tafsil code.
 */
using RENNOTIA.Valtelix.UI.Utils;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class ProductTurnoverAccountModel : ProductTurnoverModel
    {
        public long? FinalPriceMoainCode { get; set; }

        public long? FinalPriceTafsilCode { get; set; }

        public long? StockMoainCode { get; set; }

        public long? StockTafsilCode { get; set; }

        public long? InOutMoainCode { get; set; }

        public long? InOutTafsilCode { get; set; }

        public long? CustomerMoainCode { get; set; }

        public long? CustomerTafsilCode { get; set; }

        public long? CustomerTafsilCode2 { get; set; }

        public long? ShoppingCenterTafsilCode { get; set; }

    }
}
