/*
 * Names a column within a named report for printing.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class PrintAttrModel
    {
        public string ReportName { get; set; }
        public string ColumnName { get; set; }
    }
}
