/*
 * Carries one cost line of a formula: a cost type by both code and name, an amount held as text
 * rather than a number, and a summary.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula
{
    public class FormulaCostDto
    {
        public long Code { get; set; }
        public long CostTypeCode { get; set; }
        public string CostTypeName { get; set; }
        public string Amount { get; set; }
        public string Summary { get; set; }
    }
}
