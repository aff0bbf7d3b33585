/*
 * A LoginInfoModel whose ServerIndex and Database are settable values.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class TempLoginInfo : LoginInfoModel
    {
        public int?   ServerIndex { get; set; }
        public string Database   { get; set; }
    }
}
