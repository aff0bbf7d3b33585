/*
 * Holds the state of a digital menu order screen: the shared database code, the menus, the current
 * category and its products, the halls and their tables, the guest count, and the selected hall
 * and table.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu
{
    public class DigitalMenuOrderDto
    {
        public string SharedDbCode { get; set; }
        public List<MenuHeaderDto> Menu { get; set; }
        /// <summary>
        /// Category and CategoryProduct start as new empty objects, while Menu, HallHeaders and
        /// HallTable have no initializer and stay null until assigned.
        /// </summary>
        public DigitalMenuCategory Category { get; set; } = new DigitalMenuCategory();
        public List<MenuProductPriceLiteDigitalDto> CategoryProduct { get; set; } = [];
        public List<HallHeaderDto> HallHeaders { get; set; }
        public List<HallTableDto> HallTable { get; set; }
        public int GuestCount { get; set; }
        public string? SelectedHallName { get; set; }
        /// <summary>
        /// The selected hall and table codes are plain shorts, so 0 is what they hold before a
        /// selection, while the names are nullable.
        /// </summary>
        public short SelectedHallCode { get; set; }
        public string? SelectedTableName { get; set; }
        public short SelectedTableCode { get; set; }
    }
}
