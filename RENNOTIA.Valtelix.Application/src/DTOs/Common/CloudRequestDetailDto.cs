/*
 * Pairs an API address with a request count.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common
{
    public class CloudRequestDetailDto
    {
        public long Qty { get; set; }
        public string ApiAddress { get; set; } = null!;
    }
}
