/*
 * Describes an order header: number, name, product, unit, quantities, tracking and registration
 * data, status flags, correspondent and optional links to a store, request, forecast and formula.
 * It also holds the documents attached to the order as a sequence of OrderDocumentDto.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderHeaderDto
    {
        public long Serial { get; set; }
        public long Number { get; set; }
        public string Name { get; set; }
        public long? StoreCode { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// Qty, ProductionQty and QtyRemained are three independent decimals; QtyRemained is not
        /// computed from the other two here.
        /// </summary>
        public decimal Qty { get; set; }
        public decimal ProductionQty { get; set; }
        public decimal QtyRemained { get; set; }
        public string Summary { get; set; }
        public string TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string TrackingDateLocal { get; set; }
        public short FiscalYear { get; set; }
        public long? RequestCode { get; set; }
        public bool IsCompleted { get; set; }
        public DateTime? RegDate { get; set; }
        public string RegDateLocal { get; set; }
        public long? ForecastCode { get; set; }
        public bool IsCertained { get; set; }
        public string CorrespondentName { get; set; }
        public long CorrespondentCode { get; set; }
        /// <summary>
        /// Nullable, so an order may exist without a formula.
        /// </summary>
        public long? FormulaSerial { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned, and callers must check before
        /// enumerating it.
        /// </summary>
        public IEnumerable<OrderDocumentDto> Documents { get; set; }
    }

    /// <summary>
    /// Points to one document of an order by serial, type and fiscal year; a serial alone may not
    /// be enough, so all three are kept.
    /// </summary>
    public class OrderDocumentDto
    {
        public long DocumentSerial { get; set; }
        /// <summary>
        /// Type is a raw byte and nothing in this class maps it to a name.
        /// </summary>
        public byte Type { get; set; }
        public short DocumentFiscalYear { get; set; }
    }
}
