/*
 * Holds filter and row types for store reports. StoreTurnoverParamModel reuses the sale turnover
 * filters of SaleTurnoverFilterParamModel and adds store, serial and part.
 * StoreReportHybridBrowsingParamModel extends FilterParamModel with a Level read by enum name and
 * its own nullable codes, dates and years. StoreReportHybridBrowsingModel is one result row of
 * quantities, prices, counts and product details.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Models
{

    /// <summary>
    /// Through SaleTurnoverFilterParamModel this type inherits FromYear and ToYear as non-nullable
    /// longs, so an omitted year arrives as 0 rather than null.
    /// </summary>
    public class StoreTurnoverParamModel: SaleTurnoverFilterParamModel
    {
        public long? StoreCode { get; set; }
        public string ProductSerialNumber { get; set; }
        public long? PartCode { get; set; }
    }
    public class StoreReportHybridBrowsingParamModel : FilterParamModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.StoreLevels Level { get; set; }
        public long? StoreCode { get; set; }
        public long? ProductCode { get; set; }
        public long? DocumentTypeCode { get; set; }
        public long? CustomerCode { get; set; }
        public long? CustomerCode2 { get; set; }
        public long? ProductGroupCode { get; set; }
        public long? PropertyCode { get; set; }
        public string Serial { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        /// <summary>
        /// Here FromYear and ToYear are nullable, unlike the long years of
        /// SaleTurnoverFilterParamModel, so code shared between the two filters has to handle both
        /// null and 0.
        /// </summary>
        public long? FromYear { get; set; }
        public long? ToYear { get; set; }
        /// <summary>
        /// Circulation is a plain bool, so leaving it out of a request means false.
        /// </summary>
        public bool Circulation { get; set; }
        public string ExpireDate { get; set; }
        public string ActionFooter { get; set; }
    }
    /// <summary>
    /// RialBalance and the quantity and price totals are non-nullable decimals that default to 0,
    /// so a missing value cannot be told apart from a true zero.
    /// </summary>
    public class StoreReportHybridBrowsingModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public decimal RialBalance { get; set; }
        public long DocumentCount { get; set; }
        public decimal AmountIn { get; set; }
        public decimal AmountOut { get; set; }
        public decimal Remained { get; set; }
        public long RialRowCount { get; set; }
        public long NoRialRowCount { get; set; }
        public long RowCount { get; set; }
        public decimal PriceIn { get; set; }
        public decimal PriceOut { get; set; }
        public string ProductId { get; set; }
        public long ProductCode { get; set; }
        public string UnitName { get; set; }
        public long UnitCode { get; set; }
        public string ProductGroupName { get; set; }
        public long ProductGroupCode { get; set; }
        public string ProductSerialNumber { get; set; }
        public string ProductExpireDate { get; set; }
        public long? PartCode { get; set; }
        public string Summary { get; set; }
        public string ProductBarcode { get; set; }
        public int UnitDecimalCount { get; set; }
        public long InvalidDocumentCount { get; set; }
        public int CurrencyDecimalCount { get; set; }
        public decimal SecondaryRemained { get; set; }
        public string SecondaryUnitName { get; set; }
        public int __RowNo_ { get; set; }
        public int __RC { get; set; }

        public string TechnicalCode { get; set; }
        public decimal? OrderCountAlarm { get; set; }
        public decimal? OrderCountDefault { get; set; }
        public string TaxId { get; set; }
        public string Shelf { get; set; }
        public string Made { get; set; }
        public string Model { get; set; }
    }
}
