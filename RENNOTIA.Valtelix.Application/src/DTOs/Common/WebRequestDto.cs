/*
 * Records one web request's sender name, mobile number, type name and creation time.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common
{
    public class WebRequestDto
    {
        public string Name { get; set; } = null!;

        public string MobileNo { get; set; } = null!;

        public string TypeName { get; set; } = null!;

        public DateTime CreatedDate { get; set; }
    }
}
