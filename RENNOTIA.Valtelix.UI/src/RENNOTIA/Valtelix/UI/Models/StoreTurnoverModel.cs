/*
 * Defines the filters and result row of store reports. StoreTurnoverParamModel extends
 * SaleTurnoverFilterParamModel with a store, a serial number and a part code.
 * StoreReportHybridBrowsingParamModel extends FilterParamModel with a level sent as its enum name,
 * optional store, product, document type, two customer codes, product group, property and serial,
 * a string date range with a year range, a Circulation flag, an expiry date and an ActionFooter
 * string. StoreReportHybridBrowsingModel is one report row: code and name, rial balance, in and
 * out amounts and prices, the remainder in the main unit and a secondary unit, row and document
 * counts, and product detail.
 */
using RENNOTIA.Valtelix.UI.Utils;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class StoreTurnoverParamModel : SaleTurnoverFilterParamModel
    {
        public long? StoreCode { get; set; }
        public string ProductSerialNumber { get; set; }
        public long? PartCode { get; set; }
    }

    public class StoreReportHybridBrowsingParamModel : FilterParamModel
    {
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Utils.EnumManager.StoreLevels Level { get; set; }

        public long? StoreCode { get; set; }

        public long? ProductCode { get; set; }
        public long? DocumentTypeCode { get; set; }
        public long? CustomerCode { get; set; }
        public long? CustomerCode2 { get; set; }

        //--Products
        public long? ProductGroupCode { get; set; }
        public long? PropertyCode { get; set; }
        public string Serial { get; set; }

        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long? FromYear { get; set; }
        public long? ToYear { get; set; }
        /// <summary>
        /// A plain bool, so it is false whenever the request leaves it out.
        /// </summary>
        public bool Circulation { get; set; }
        public string ExpireDate { get; set; }
        public string ActionFooter { get; set; }
    }
    public class StoreReportHybridBrowsingModel
    {
        public long Code { get; set; }

        public string Name { get; set; }

        public decimal RialBalance { get; set; }

        /// <summary>
        /// DocumentCount and the three row counts start at 0; InvalidDocumentCount gets the same 0
        /// by default.
        /// </summary>
        public long DocumentCount { get; set; } = 0;

        public decimal AmountIn { get; set; }

        public decimal AmountOut { get; set; }

        public decimal Remained { get; set; }

        public long RialRowCount { get; set; } = 0;

        public long NoRialRowCount { get; set; } = 0;

        public long RowCount { get; set; } = 0;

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
        public Int32 __RowNo_ { get; set; }
        public Int32 __RC { get; set; }
        public string TechnicalCode { get; set; }
        /// <summary>
        /// Nullable, unlike the decimal OrderCountAlarm on ProductPriceModel, so a missing alarm
        /// stays null rather than 0.
        /// </summary>
        public decimal? OrderCountAlarm { get; set; }
        public decimal? OrderCountDefault { get; set; }
        public string TaxId { get; set; }
        public string Shelf { get; set; }
        public string Made { get; set; }
        public string Model { get; set; }
    }

}
