/*
 * Holds the minimal state of an order: serial, the IsCertained and IsCompleted flags, an optional
 * accounting document number, registration date and fiscal year.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderLiteDto
    {
        public long Serial { get; set; }
        public bool IsCertained { get; set; }
        public bool IsCompleted { get; set; }
        public long? AccDocumentNumber { get; set; }
        /// <summary>
        /// Non-nullable here, unlike RegDate on OrderDto and OrderHeaderDto.
        /// </summary>
        public DateTime RegDate { get; set; }
        public short FiscalYear { get; set; }
    }
}
