/*
 * Groups one Sh1Dto with a list of Sh2Dto entries.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock
{
    public class ShDto
    {
        public Sh1Dto Sh1 { get; set; }
        public List<Sh2Dto> Sh2 { get; set; }
    }

}
