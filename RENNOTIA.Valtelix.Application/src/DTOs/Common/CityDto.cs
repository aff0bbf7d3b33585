/*
 * Names one city and links it to its province by code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common;

public class CityDto
{
    public long Code { get; set; }

    public string Name { get; set; } = null!;

    public int ProvinceCode { get; set; }
}
