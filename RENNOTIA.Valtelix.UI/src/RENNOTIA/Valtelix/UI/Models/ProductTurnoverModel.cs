/*
 * Holds one row of a product turnover listing. It carries the source document (serial, number,
 * date as both DateTime? and local string, time, year, certain and confirm flags), the product,
 * unit, group, store, document type and customers, and the in, out and net figures for price and
 * amount. StateInOut is typed by the nested enum DocumentType.StateInOut from the application
 * layer. ProductTurnoverRemainedModel inherits every field and adds TurnoverIn, TurnoverOut and
 * Remained decimals; ProductTurnoverAccountModel also inherits from it.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.UI.Utils;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class ProductTurnoverModel
    {
        public long? AccDocumnetCode { get; set; }

        public long ArticleCode { get; set; }

        public string Summery { get; set; }

        public long FactorSerial { get; set; }

        public long FactorNumber { get; set; }

        /// <summary>
        /// The nullable DateTime and the local string are separate properties, and nothing here
        /// keeps them in step, so whoever fills one must fill the other.
        /// </summary>
        public DateTime? FactorDate { get; set; }
        public string FactorDateLocal { get; set; }

        public string FactorTime { get; set; }

        public long Year { get; set; }

        public bool IsCertain { get; set; }

        public bool IsConfirm { get; set; }

        public string UnitName { get; set; }

        public long UnitCode { get; set; }

        /// <summary>
        /// Carried on each row with the quantities, as CurrencyDecimalCount is with prices, so the
        /// number of decimal places travels with the data.
        /// </summary>
        public int UnitDecimalCount { get; set; }

        public string ProductName { get; set; }

        public string ProductId { get; set; }

        public long ProductCode { get; set; }

        public long? PartCode { get; set; }

        public long ProductGroupCode { get; set; }

        public string ProductGroupName { get; set; }

        public string StoreName { get; set; }

        public long StoreCode { get; set; }

        public string DocumentTypeName { get; set; }

        public long DocumentTypeCode { get; set; }

        public bool IsEffectInventory { get; set; }

        public DocumentType.StateInOut StateInOut { get; set; }

        public long DocumentTypeParentCode { get; set; }

        public long? ShoppingCenterCode { get; set; }

        public string ShoppingCenterName { get; set; }

        public string TrackingCode { get; set; }

        public string TrackingDate { get; set; }

        public long CurrencyCode { get; set; }

        public string CustomerName { get; set; }

        public long CustomerCode { get; set; }

        public long? Customer2Code { get; set; }

        public string Customer2Name { get; set; }

        public decimal PriceIn { get; set; }

        public decimal PriceOut { get; set; }

        public decimal Price { get; set; }

        public decimal AmountIn { get; set; }

        public decimal AmountOut { get; set; }

        public decimal Amount { get; set; }

        public long? MarketerCode { get; set; }

        public string MarketerName { get; set; }

        public Int32 __RowNo_ { get; set; }
        public long __RC { get; set; }
        public int CurrencyDecimalCount { get; set; }
    }
    public class ProductTurnoverRemainedModel : ProductTurnoverModel
    {
        public decimal TurnoverIn { get; set; }

        public decimal TurnoverOut { get; set; }

        public decimal Remained { get; set; }

    }
}
