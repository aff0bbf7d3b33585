/*
 * Describes one supply line of a formula: the store, product, product group and unit, with a
 * quantity, a price and a summary.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula
{
    public class FormulaSupplyDto
    {
        public long Code { get; set; }
        /// <summary>
        /// Index is a separate property from Code and is filled independently of it.
        /// </summary>
        public long Index { get; set; }
        public long StoreCode { get; set; }
        public string StoreName { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public long ProductGroupCode { get; set; }
        public string ProductGroupName { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// Carried with the line so that a consumer can format Qty for this unit.
        /// </summary>
        public long UnitDecimalCount { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// Price is text here while Qty is a decimal, so arithmetic on it needs parsing first.
        /// </summary>
        public string Price { get; set; }
        public string Summary { get; set; }
    }
}
