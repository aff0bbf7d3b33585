/*
 * Describes one delivery handled by a courier. It holds the order's date, address and amounts, the
 * customer's title, phone and code, the linked invoice, the delivery date, the ordering number and
 * code, the remaining amount, optional delivery coordinates and the courier's share.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier
{
    public class CourierTransportDto
    {
        public short FiscalYear { get; set; }
        public string DeliveryAddress { get; set; }
        public decimal NetPrice { get; set; }
        public decimal RoundAmount { get; set; }
        public DateTime Date { get; set; }
        public string DateLocal { get; set; }
        public string Time { get; set; }
        public string CorrespondentTitle { get; set; }
        public string CorrespondentTel { get; set; }
        public long CorrespondentCode { get; set; }
        public short InvoiceFiscalYear { get; set; }
        public long InvoiceSerial { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string DeliveryDateLocal { get; set; }
        public long OrderingNumber { get; set; }
        public long OrderingCode { get; set; }
        public decimal RemainedAmount { get; set; }
        /// <summary>
        /// Latitude and longitude are nullable floats, so a delivery may have no coordinates.
        /// </summary>
        public float? DeliveryLat { get; set; }
        public float? DeliveryLng { get; set; }
        /// <summary>
        /// This is the courier's share for this delivery as supplied, and it is not computed from
        /// NetPrice here.
        /// </summary>
        public decimal CourierShareAmount { get; set; }
    }
}
