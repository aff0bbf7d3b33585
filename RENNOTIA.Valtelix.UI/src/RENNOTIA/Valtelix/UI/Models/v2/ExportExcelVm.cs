/*
 * Carries the filter, sort, column list and caption strings for an Excel export; the treasury,
 * fund transfer and warehouse export models derive from it.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2
{
    public class ExportExcelVm
    {
        public string Filter { get; set; }
        public string Sort { get; set; }
        public string Columns { get; set; }
        public string Captions { get; set; }
    }
}
