/*
 * Carries the content of an Excel file for import as a raw byte array, which is null when nothing
 * is assigned.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2
{
    public class ImportExcelVm
    {
        public byte[] File { get; set; }
    }
}
