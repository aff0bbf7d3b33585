/*
 * Holds types for tag counting and sale turnover reports. TagCountingListParamModel groups
 * TagCountingParamModel entries under one StoreHandlingCode, and
 * CalculateStoreConflictDocumentModel pairs a ResultModel with a SaleDocumentModel.
 * SaleTurnoverFilterParamModel is the shared filter base that SaleReportHybridBrowsingParamModel
 * extends with a Level and store. SaleReportHybridBrowsingModel is one result row of sale and
 * purchase sums.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// Every member is nullable, so a tag entry may carry only one of the two counts and may omit
    /// the product or property code.
    /// </summary>
    public class TagCountingParamModel
    {
        public long? TagId { get; set; }
        public decimal? FirstCounting { get; set; }
        public decimal? SecondCounting { get; set; }
        public long? ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
    }
    public class TagCountingListParamModel
    {
        /// <summary>
        /// TagCountingList has no initializer and is null until assigned.
        /// </summary>
        public List<TagCountingParamModel> TagCountingList { get; set; }
        public long StoreHandlingCode { get; set; }
    }
    public class CalculateStoreConflictDocumentModel
    {
        public ResultModel Result { get; set; }
        public SaleDocumentModel Document { get; set; }
    }    
    public class SaleTurnoverFilterParamModel: FilterParamModel
    {
        /// <summary>
        /// Year is nullable, but FromYear and ToYear are plain longs that default to 0, so a range
        /// bound left out arrives as 0, not null.
        /// </summary>
        public long? Year { get; set; }
        public long? ProductCode { get; set; }
        public long? CustomerCode { get; set; }
        public long? Customer2Code { get; set; }
        public long? ProductGroupCode { get; set; }
        public long? ShoppingCenterCode { get; set; }
        public long? MarketerCode { get; set; }
        public long? DocumentTypeCode { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long FromYear { get; set; }
        public long ToYear { get; set; }
        public string ActionFooter { get; set; }
    }
    public class SaleReportHybridBrowsingParamModel: SaleTurnoverFilterParamModel
    {
        /// <summary>
        /// Level is read and written by enum member name through JsonStringEnumConverter.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.SaleLevels Level { get; set; }
        public long? StoreCode { get; set; }
    }
    public class SaleReportHybridBrowsingModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public long DocumentCount { get; set; }
        /// <summary>
        /// All sums are non-nullable decimals starting at 0, and nothing in the model relates
        /// SumPrice, SumNetPrice and SumDiscount to one another.
        /// </summary>
        public decimal SumPrice { get; set; }
        public decimal SumNetPrice { get; set; }
        public decimal SumPriceSale { get; set; }
        public decimal SumPricePurchase { get; set; }
        public decimal SumPricePurchaseRet { get; set; }
        public decimal SumPriceSaleRet { get; set; }
        public decimal SumPricePreInvoice { get; set; }
        public decimal SumValueAdded { get; set; }
        public decimal SumDiscount { get; set; }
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
        public decimal ProductCount { get; set; }
        public string Made { get; set; }
        public string Model { get; set; }

        public decimal SumPriceSaleTaxPayersCancelled { get; set; }
        public decimal SumPricePurchaseTaxPayersCancelled { get; set; }
        public decimal SumPriceSaleRetTaxPayersCancelled { get; set; }
        public decimal SumPricePurchaseRetTaxPayersCancelled { get; set; }
        public int __RowNo_ { get; set; }
        public int __RC { get; set; }
    }
}
