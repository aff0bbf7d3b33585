/*
 * Input for registering a request: product, unit and quantity are required, and the dates,
 * tracking code and correspondent are optional.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Request
{
    public class RequestParamDto
    {
        public DateTime? RequiredDate { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string TrackingCode { get; set; }
        /// <summary>
        /// Nullable here, though RequestDto.CorrespondentCode is not.
        /// </summary>
        public long? CorrespondentCode { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public long UnitCode { get; set; }
        public decimal Qty { get; set; }
        public string Summary { get; set; }
    }
}
