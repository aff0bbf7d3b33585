/*
 * Holds a city's Code and Name, tied to its province through ProvinceCode.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class CityModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public long ProvinceCode { get; set; }
    }
}
