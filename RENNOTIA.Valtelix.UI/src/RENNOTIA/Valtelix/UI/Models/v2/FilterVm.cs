/*
 * Holds filter and sort strings and a page number; the page number defaults to -1 rather than 0.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2
{
    public class FilterVm
    {
        public string Filter { get; set; }
        public string Sort { get; set; }
        public int PageNo { get; set; } = -1;
    }
}
