/*
 * Defines the filter and result row of a hybrid sale report. The param model inherits
 * SaleTurnoverFilterParamModel and adds a level, sent as its enum name, and an optional store
 * code. Each result row holds a code and name, a document count, and sums for price, net price,
 * sale, purchase, their returns, pre-invoice, value added and discount, all starting at zero.
 * Product, customer group and decimal-count fields sit beside them.
 */
using RENNOTIA.Valtelix.UI.Utils;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class SaleReportHybridBrowsingParamModel: SaleTurnoverFilterParamModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Utils.EnumManager.SaleLevels Level { get; set; }

        public long? StoreCode { get; set; }
    }
    public class SaleReportHybridBrowsingModel
    {
        public long Code { get; set; }

        public string Name { get; set; }

        public long DocumentCount { get; set; } = 0;

        public decimal SumPrice { get; set; } = 0m;

        public decimal SumNetPrice { get; set; } = 0m;

        public decimal SumPriceSale { get; set; } = 0m;

        public decimal SumPricePurchase { get; set; } = 0m;

        public decimal SumPricePurchaseRet { get; set; } = 0m;

        public decimal SumPriceSaleRet { get; set; } = 0m;

        public decimal SumPricePreInvoice { get; set; } = 0m;

        public decimal SumValueAdded { get; set; } = 0m;

        public decimal SumDiscount { get; set; } = 0m;

        public string ProductGroupName { get; set; }

        public long ProductGroupCode { get; set; }

        public string UnitName { get; set; }

        public string ProductId { get; set; }

        public long ProductCode { get; set; }

        public string ProductBarcode { get; set; }

        public string Summary { get; set; }
        public string CustomerGroupName { get; set; }
        public string NationalCode { get; set; }
        public int CurrencyDecimalCount { get; set; }
        public int UnitDecimalCount { get; set; }
        /// <summary>
        /// Decimal rather than an integer, so fractional quantities fit; UnitDecimalCount travels
        /// with it.
        /// </summary>
        public decimal ProductCount { get; set; }
        public string Made { get; set; }
        public string Model { get; set; }
        public Int32 __RowNo_ { get; set; }
        public Int32 __RC { get; set; }
    }

}
