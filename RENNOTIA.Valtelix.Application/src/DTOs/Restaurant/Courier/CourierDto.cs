/*
 * Describes a courier: code, linked correspondent, name, vehicle type, plate, summary and active
 * flag, plus an optional cap on unsettled amount and a share.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier
{
    public class CourierDto
    {
        public short Code { get; set; }
        public long CorrespondentCode { get; set; }
        public string Name { get; set; }
        public string VehicleTypeName { get; set; }
        public byte VehicleType { get; set; }
        public string PlateNumber { get; set; }
        public string Summary { get; set; }
        public bool IsActive { get; set; }
        public decimal? MaxUnsettledAmount { get; set; }
        /// <summary>
        /// ShareIsPercent decides how Share is read: as a percentage when true, otherwise as a
        /// fixed amount.
        /// </summary>
        public decimal Share { get; set; }
        public bool ShareIsPercent { get; set; }
    }
}
