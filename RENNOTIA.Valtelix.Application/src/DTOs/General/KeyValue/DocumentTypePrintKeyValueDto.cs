/*
 * Holds a print-after-save flag and the report name string used for it.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class DocumentTypePrintKeyValueDto
{
    public bool PrintAfterSave { get; set; }
    public string DefultReportPrintAfterSaveFa { get; set; }
}
