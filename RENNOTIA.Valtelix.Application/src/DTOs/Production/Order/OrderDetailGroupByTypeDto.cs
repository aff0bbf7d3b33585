/*
 * Summarises an order's details per detail type, with one row per type carrying the order's
 * serial, name, quantity, fiscal year and registration data.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderDetailGroupByTypeDto
    {
        public long Serial { get; set; }
        public string Name { get; set; }
        public decimal Qty { get; set; }
        public byte DetailTypeCode { get; set; }
        public string DetailTypeName { get; set; }
        /// <summary>
        /// SumPrice is the price total for this detail type as supplied by whoever fills the row.
        /// </summary>
        public decimal SumPrice { get; set; }
        /// <summary>
        /// Nullable, so an order that has no request has null here.
        /// </summary>
        public long? RequestCode { get; set; }
        public DateTime? RegDate { get; set; }
        public string RegDateLocal { get; set; }
        public short FiscalYear { get; set; }
    }
}
