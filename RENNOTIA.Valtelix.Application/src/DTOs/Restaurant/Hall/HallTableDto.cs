/*
 * Places one table in a hall: its code, name, shape as a raw byte, orientation, chair count and X
 * and Y position.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall
{
    public class HallTableDto
    {
        public short Code { get; set; }
        public string Name { get; set; }
        public byte Shape { get; set; }
        public bool IsVertical { get; set; }
        public byte ChairCount { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}
