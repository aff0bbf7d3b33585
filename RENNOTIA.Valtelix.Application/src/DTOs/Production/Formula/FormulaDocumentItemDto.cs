/*
 * Flattens one document item into a single row, together with its parent document's serial,
 * number, type name and date fields, and the formula the item may be linked to.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula
{
    public class FormulaDocumentItemDto
    {
        public long DocumentItemCode { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
        public long StoreCode { get; set; }
        public string StoreName { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// Nullable, so an item without this link carries null rather than a zero code.
        /// </summary>
        public long? DocumentItemInCode { get; set; }
        public long DocumentSerial { get; set; }
        public long DocumentNumber { get; set; }
        public string DocumentTypeName { get; set; }
        /// <summary>
        /// DocumentDate, DocumentTime and DocumentDateLocal are independent properties, and nothing
        /// here derives one from another, so whoever fills the row must set all three.
        /// </summary>
        public DateTime DocumentDate { get; set; }
        public string DocumentTime { get; set; }
        public string DocumentDateLocal { get; set; }
        /// <summary>
        /// FormulaSerial is nullable, so a row can describe an item that has no formula attached.
        /// </summary>
        public long? FormulaSerial { get; set; }
        public string FormulaName { get; set; }
    }
}
