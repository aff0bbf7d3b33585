/*
 * Input for saving a courier; the vehicle type and the unsettled cap are optional, and Share is
 * read according to ShareIsPercent.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier
{
    public class CourierParamDto
    {
        public long CorrespondentCode { get; set; }
        /// <summary>
        /// Nullable here, though CourierDto.VehicleType is a plain byte.
        /// </summary>
        public byte? VehicleType { get; set; }
        public string PlateNumber { get; set; }
        public bool IsActive { get; set; }
        public string Summary { get; set; }
        public decimal? MaxUnsettledAmount { get; set; }
        public decimal Share { get; set; }
        public bool ShareIsPercent { get; set; }
    }
}
