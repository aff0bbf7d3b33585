/*
 * Describes a hall: code, name, active flag and summary, with the menus, points of sale and users
 * linked to it.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.User;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall
{
    public class HallDto
    {
        public short Code { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string Summary { get; set; }
        /// <summary>
        /// All three collections default to empty, so they can be enumerated without a null check
        /// unless a caller sets them to null.
        /// </summary>
        public IEnumerable<ShortCodeNameDto> Menus { get; set; } = [];
        public IEnumerable<ShortCodeNameDto> PointOfSales { get; set; } = [];
        public IEnumerable<UserItemDto> Users { get; set; } = [];
    }
}
