/*
 * Defines the criteria and the result row for a rial browsing report over store stock.
 * ReportRialBrowsingParamModel extends FilterParamModel with a Level and optional store, product
 * and part codes. ReportRialiBrowsing holds the balances, counts and document fields of one row.
 * The two types sit in separate blocks of the same namespace.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Enums.Sale;

namespace RENNOTIA.Valtelix.UI.Models
{

    public class ReportRialBrowsingParamModel : FilterParamModel
    {
        /// <summary>
        /// JsonStringEnumConverter writes Level as the member name and by default reads either a
        /// name or an integer; a name that matches no member fails deserialization.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.StoreRialBrowsingLevel Level { get; set; }
        public string ToDate { get; set; }
        public long? StoreCode { get; set; }
        public long? ProductCode { get; set; }
        public long? CodePart { get; set; }
        public string ActionFooter { get; set; }
    }
}

namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// RialBalance, PriceIn and PriceOut are nullable, while Remained, AmountIn and AmountOut
    /// default to 0, so only the first three can tell an absent value from zero. Each date comes
    /// both as a local string and as a nullable DateTime, and nothing here keeps the two in step.
    /// </summary>
    public class ReportRialiBrowsing
    {
        public decimal? RialBalance          { get; set; }
        public decimal? PriceIn              { get; set; }
        public decimal? PriceOut             { get; set; }
        public string LastRialDateLocal      { get; set; }
        public DateTime? LastRialDate        { get; set; }
        public string ProductId              { get; set; }
        public long RowCount                 { get; set; }
        public string ProductGroupName       { get; set; }
        public long ProductGroupCode         { get; set; }
        public string ProductName            { get; set; }
        public long ProductCode              { get; set; }
        public decimal Remained              { get; set; }
        public long RialRowCount             { get; set; }
        public long NoRialRowCount           { get; set; }
        public string UnitName               { get; set; }
        public decimal AmountOut             { get; set; }
        public decimal AmountIn              { get; set; }
        public string StoreName              { get; set; }
        public long StoreCode                { get; set; }
        public string CustomerName           { get; set; }
        public long CustomerCode             { get; set; }
        public string FactorDateLocal        { get; set; }
        public DateTime? FactorDate          { get; set; }
        public string FactorTime             { get; set; }
        public long FactorSerial             { get; set; }
        public long FactorNumber             { get; set; }
        public string DocumentTypeName       { get; set; }
        public long ArticleCode              { get; set; }
        public long? ArticleBaseCode         { get; set; }
        public string Summary                { get; set; }
        public string TrackingCode           { get; set; }
        public string TrackingDate           { get; set; }
        public long? PartCode                { get; set; }
        public int UnitDecimalCount          { get; set; }
        public int __RowNo_                  { get; set; }
        public int __RC                      { get; set; }
    }
}
