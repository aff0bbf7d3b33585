/*
 * Gives a full view of a production order. It holds prime-cost figures, total cost and status
 * flags. It also covers the product and unit, the correspondent, the produced, ordered and
 * forecast quantities, tracking and registration data, links to a request, a forecast and an
 * accounting document, and the store and fiscal year.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderDto
    {
        /// <summary>
        /// Each prime cost comes as a pair of amount and quantity, once for the product, once for
        /// supply and once for waste, all as independent decimals.
        /// </summary>
        public decimal PrimeCost { get; set; }
        public decimal PrimeCostQty { get; set; }
        public decimal SupplyPrimeCost { get; set; }
        public decimal SupplyPrimeCostQty { get; set; }
        public decimal WastePrimeCost { get; set; }
        public decimal WastePrimeCostQty { get; set; }
        public decimal SumCost { get; set; }
        /// <summary>
        /// IsCertainedTitle is a text companion to IsCertained, and nothing here keeps the two in
        /// step.
        /// </summary>
        public string IsCertainedTitle { get; set; }
        public bool IsCertained { get; set; }
        public string UnitName { get; set; }
        public long UnitCode { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductGroupName { get; set; }
        public long ProductGroupCode { get; set; }
        public decimal ProductionQty { get; set; }
        public string CorrespondentName { get; set; }
        public long CorrespondentCode { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// QtyForecast sits beside Qty and ProductionQty as a separate decimal, and none of the
        /// three is computed from the others.
        /// </summary>
        public decimal QtyForecast { get; set; }
        public long Serial { get; set; }
        public long Number { get; set; }
        public string Name { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string? TrackingDateLocal { get; set; }
        public string? TrackingCode { get; set; }

        public DateTime? RegDate { get; set; }
        public string? RegDateLocal { get; set; }

        public bool IsCompleted { get; set; }

        /// <summary>
        /// RequestCode and ForecastCode are nullable, so an order may link to neither.
        /// </summary>
        public long? RequestCode { get; set; }
        public long? ForecastCode { get; set; }
        public short FiscalYear { get; set; }
        public string Summary { get; set; }
        public long StoreCode { get; set; }
        /// <summary>
        /// Nullable, so an order with no accounting document has null here.
        /// </summary>
        public long? AccDocumentNumber { get; set; }
    }
}
