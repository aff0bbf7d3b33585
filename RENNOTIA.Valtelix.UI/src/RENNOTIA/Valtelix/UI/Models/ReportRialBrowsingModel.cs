/*
 * Defines the filter and the result row for a store rial browsing report. The param model inherits
 * FilterParamModel and adds a level, an end date string, optional store, product and part codes,
 * and an ActionFooter string. Each ReportRialiBrowsing row mixes aggregate fields (rial balance,
 * in and out prices and amounts, remainder, row counts, last rial date) with document-level fields
 * (customer, factor, article, tracking).
 */
using RENNOTIA.Valtelix.UI.Utils;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class ReportRialBrowsingParamModel : FilterParamModel
    {
        /// <summary>
        /// Written by System.Text.Json as the enum member's name rather than its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public EnumManager.StoreRialBrowsingLevel Level { get; set; }

        public string ToDate { get; set; }

        public long? StoreCode { get; set; }

        public long? ProductCode { get; set; }

        public long? CodePart { get; set; }

        public string ActionFooter { get; set; }
    }

    public class ReportRialiBrowsing
    {
        public decimal? RialBalance { get; set; }

        public decimal? PriceIn { get; set; }

        public decimal? PriceOut { get; set; }

        public string LastRialDateLocal { get; set; }
        public DateTime? LastRialDate { get; set; }

        public string ProductId { get; set; }

        public long RowCount { get; set; } = 0;

        public string ProductGroupName { get; set; }

        public long ProductGroupCode { get; set; }

        public string ProductName { get; set; }

        public long ProductCode { get; set; }

        public decimal Remained { get; set; }

        public long RialRowCount { get; set; } = 0;

        public long NoRialRowCount { get; set; } = 0;

        public string UnitName { get; set; }

        public decimal AmountOut { get; set; } = 0;

        public decimal AmountIn { get; set; } = 0;

        public string StoreName { get; set; }

        public long StoreCode { get; set; }

        public string CustomerName { get; set; }

        public long CustomerCode { get; set; }

        public string FactorDateLocal { get; set; }
        public DateTime? FactorDate { get; set; }

        public string FactorTime { get; set; }

        public long FactorSerial { get; set; }

        public long FactorNumber { get; set; }

        public string DocumentTypeName { get; set; }

        public long ArticleCode { get; set; }
        /// <summary>
        /// Nullable, unlike ArticleCode, so a row may have no base article.
        /// </summary>
        public long? ArticleBaseCode { get; set; }

        public string Summary { get; set; }

        public string TrackingCode { get; set; }

        public string TrackingDate { get; set; }

        public long? PartCode { get; set; }

        public int UnitDecimalCount { get; set; }
        /// <summary>
        /// __RC is Int32 here, while ProductTurnoverModel and StoreModel declare it as long.
        /// </summary>
        public Int32 __RowNo_ { get; set; }
        public Int32 __RC { get; set; }
    }
}
