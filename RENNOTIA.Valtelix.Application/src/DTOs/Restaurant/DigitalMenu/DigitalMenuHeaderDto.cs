/*
 * Header data for a digital menu page: company, hall and table names and a logo image as a Base64
 * string.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu
{
    public class DigitalMenuHeaderDto
    {
        public string CompanyName { get; set; }
        public string HallName { get; set; }
        public string TableName { get; set; }
        public string LogeImageBase64 { get; set; }
    }
}
