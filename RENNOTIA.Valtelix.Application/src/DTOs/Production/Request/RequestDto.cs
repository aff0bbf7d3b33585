/*
 * Describes a production request: code, name, correspondent, product and unit, requested and
 * remaining quantities, summary, plus registration, required and tracking dates, each paired with
 * a local string form.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Request
{
    public class RequestDto
    {
        public long Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// RegDate is required, while RequiredDate and TrackingDate are nullable, so a request may
        /// lack them.
        /// </summary>
        public DateTime RegDate { get; set; }
        public string RegDateLocal { get; set; }
        public DateTime? RequiredDate { get; set; }
        public string RequiredDateLocal { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string TrackingDateLocal { get; set; }
        public string TrackingCode { get; set; }
        public long CorrespondentCode { get; set; }
        public string CorrespondentName { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// QtyRemained is kept apart from Qty and is not derived from it here.
        /// </summary>
        public decimal QtyRemained { get; set; }
        public string Summary { get; set; }
    }
}
