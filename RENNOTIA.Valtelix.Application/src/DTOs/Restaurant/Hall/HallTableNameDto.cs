/*
 * Gives optional hall, table and restaurant names, plus an optional restaurant thumbnail as raw
 * bytes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall
{
    public class HallTableNameDto
    {
        public string? HallName { get; set; }
        public string? TableName { get; set; }
        public string? RestaurantName { get; set; }
        public byte[]? RestaurantPicThumb { get; set; }
    }

}
