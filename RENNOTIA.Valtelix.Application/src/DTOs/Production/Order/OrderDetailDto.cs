/*
 * Describes one detail line of an order, carrying the order's serial, name, quantity, fiscal year,
 * store and completion flag next to the detail's own code, name, type, unit, price and quantity.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderDetailDto
    {
        public long Serial { get; set; }
        public string Name { get; set; }
        public decimal Qty { get; set; }
        public long DetailCode { get; set; }
        public string DetailName { get; set; }
        public long? UnitCode { get; set; }
        public string UnitName { get; set; }
        public string DetailTypeName { get; set; }
        /// <summary>
        /// DetailTypeCode and DetailTypeName travel together and must agree, since neither is
        /// derived from the other.
        /// </summary>
        public byte DetailTypeCode { get; set; }
        public decimal Price { get; set; }
        public decimal QtyDetail { get; set; }
        public short FiscalYear { get; set; }
        public long StoreCode { get; set; }

        public bool IsCompleted { get; set; }

        /// <summary>
        /// The tracking fields are nullable, so a line may have no tracking code or date.
        /// </summary>
        public string? TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string? TrackingDateLocal { get; set; }
    }
}
