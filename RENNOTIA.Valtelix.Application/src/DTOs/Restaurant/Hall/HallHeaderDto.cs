/*
 * Gives a hall's code, name, active flag and count of free tables.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall
{
    public class HallHeaderDto
    {
        public short Code { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public int FreeTableCount { get; set; }
    }
}
