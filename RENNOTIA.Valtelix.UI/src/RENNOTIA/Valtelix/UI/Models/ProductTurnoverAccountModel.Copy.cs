/*
 * Extends each ProductTurnoverModel row with nullable Moain and Tafsil codes for final price,
 * stock, in/out, customer (two Tafsil codes) and shopping center; unlike the inherited members,
 * these carry no PrintAttribute.
 */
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
