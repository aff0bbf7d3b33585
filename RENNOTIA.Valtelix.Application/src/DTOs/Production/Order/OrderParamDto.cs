/*
 * Input for creating or editing an order; the number, tracking data, registration date, property,
 * store and correspondent are all optional.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderParamDto
    {
        /// <summary>
        /// Number is nullable, so a caller may leave it unset.
        /// </summary>
        public long? Number { get; set; }
        public string? TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        public DateTime? RegDate { get; set; }
        public string Name { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public decimal Qty { get; set; }
        public long UnitCode { get; set; }
        public string Summary { get; set; }
        public long? StoreCode { get; set; }
        public long? CorrespondentCode { get; set; }
    }
}
