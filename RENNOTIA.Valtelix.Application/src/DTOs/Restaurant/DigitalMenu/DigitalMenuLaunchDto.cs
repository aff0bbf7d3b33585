/*
 * Starts a digital menu by pairing the page header with a category, plus an optional shared
 * database code.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu
{
    public class DigitalMenuLaunchDto
    {
        public DigitalMenuHeaderDto Header { get; set; }
        public DigitalMenuCategory Category { get; set; }
        public string? SharedDbCode { get; set; }
    }
}
