/*
 * Identifies a product for a formula by code, name, id, an optional property code and its unit.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula
{
    public class FormulaProductDto
    {
        public long ProductCode { get; set; }
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public long? ProductPropertyCode { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
    }
}
