/*
 * Input for saving a hall; its menus and users are sent as bare codes, with short for menus and
 * long for users.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall
{
    public class HallParamDto
    {
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string Summary { get; set; }
        /// <summary>
        /// Neither collection has an initializer, so both are null unless the caller supplies them.
        /// </summary>
        public IEnumerable<short> Menus { get; set; }
        public IEnumerable<long> Users { get; set; }
    }
}
