/*
 * Carries Excel transfer requests: an import sends a Key with Base64 content, and an export sends
 * its data, columns, captions and model name as strings.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class ImportExcelParamModel
    {
        public string Key { get; set; }
        public string Base64 { get; set; }
    }
    public class ExportExcelParamModel
    {
        public string Json { get; set; }
        public string Columns { get; set; }
        public string Captions { get; set; }
        public string ModelName { get; set; }
    }
}
