/*
 * View model for the sale document screens. AddFactor, FactorManagerReception and
 * FactorManagerReview set only DocumentNumber and Readonly (AddFactor also sets Guard). The
 * remaining nullable properties hold a document's header fields, totals, states and promotions,
 * and stay null when the model is built by those actions.
 */
using RENNOTIA.Valtelix.UI.Models.Sale;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models
{
    public partial class SaleDocumentModel
    {
        /// <summary>
        /// Comes from the DocumentNo query value; it is 0 when none was given.
        /// </summary>
        public int DocumentNumber { get; set; }

        public bool Readonly { get; set; }

        /// <summary>
        /// Set only by AddFactor; the other two view actions leave it null.
        /// </summary>
        public string? Guard { get; set; }

        public int? FiscalYear { get; set; }

        public string? FiscalYearStr { get; set; }

        public int? Serial { get; set; }

        public int? Number { get; set; }

        public string? DateLocal { get; set; }

        public string? DocumentTypeCode { get; set; }

        public int? DocumentTypeId { get; set; }

        public int? CorrespondentId { get; set; }

        public int? CustomerId { get; set; }   

        public string? Description { get; set; }

        public string? Summary { get; set; }

        /// <summary>
        /// The sums and totals are nullable whole numbers, so they cannot hold fractions, and null
        /// means no value was set.
        /// </summary>
        public int? SumPriceIn { get; set; }

        public int? SumPriceOut { get; set; }

        public int? SumDiscount { get; set; }

        public int? SumDiscountDetail { get; set; }

        public int? SumValueAdded { get; set; }

        public int? SumNetPrice { get; set; }   

        public int? StoreId { get; set; }

        public int? CurrencyId { get; set; }

        public int? TotalPrice { get; set; }

        public int? DocumentTypeRelationId { get; set; }

        public int? StateId { get; set; }

        public int? DocumentAccDocCode { get; set; }
        
        public int? SaleSerial { get; set; }

        public string? SaleSystemName { get; set; }

        public int? SaleNumber { get; set; }

        public string? SaleDateLocal { get; set; }

        public string? AccDocumentCode { get; set; }

        public int? ParentDocumentId { get; set; }

        public int? FiscalPeriod { get; set; } 

        public bool? IsCanceled { get; set; }

        public string? CanceledDateLocal { get; set; }

        public int? HoldRecordStatus { get; set; }

        public bool? IsRemittance { get; set; } 

        public int? SaleTypePatternPatternNo { get; set; }

        public string? GuardReason { get; set; }

        public string? GuardDate { get; set; }

        public int? ServicePlaceId { get; set; }

        public int? TaxPayersId { get; set; }

        public string? TaxPayersDate { get; set; }

        public string? InquiryTime { get; set; }  

        /// <summary>
        /// Per-product promotion rows; null rather than an empty list when not set.
        /// </summary>
        public List<PromotionsModel>? SalesPromotions { get; set; }

        /// <summary>
        /// The empty constructor leaves every property at its default: 0, false or null.
        /// </summary>
        public SaleDocumentModel()
        {

        }
    }
}
