/*
 * Help-system entry with a code, a name and a CodeItemList string.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class HelpSystemServiceModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string CodeItemList { get; set; }
    }
}
