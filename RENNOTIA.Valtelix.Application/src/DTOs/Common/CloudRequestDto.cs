/*
 * Pairs a request count with an optional database name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common
{
    public class CloudRequestDto
    {
        public long Qty { get; set; }
        public string? DatabaseName { get; set; }
    }
}
