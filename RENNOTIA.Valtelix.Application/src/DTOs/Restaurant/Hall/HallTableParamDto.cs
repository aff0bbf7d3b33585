/*
 * Input for saving a hall table; it uses the HallTableShape enum where HallTableDto stores the
 * shape as a byte.
 */
using RENNOTIA.Valtelix.Application.Enums.Restaurant;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall
{
    public class HallTableParamDto
    {
        /// <summary>
        /// Nullable, unlike HallTableDto.Code, so a parameter may arrive without a table code.
        /// </summary>
        public short? Code { get; set; }
        public string Name { get; set; }
        public byte ChairCount { get; set; }
        public bool IsVertical { get; set; }
        public HallTableShape Shape { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}
