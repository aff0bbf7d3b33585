/*
 * Records a web error's description, request URL and creation time.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common
{
    public class CloudWebErrorDto
    {
        public string Description { get; set; } = null!;
        public string RequestUrl { get; set; } = null!;
        public DateTime CreatedDate { get; set; }
    }
}
