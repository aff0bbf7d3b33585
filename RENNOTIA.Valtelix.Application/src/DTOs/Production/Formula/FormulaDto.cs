/*
 * Describes one formula: its serial, name, version and summary, the product it produces, the unit,
 * an optional store and a registration date. The date is held both as a DateTime and as a separate
 * local string.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Formula
{
    public class FormulaDto
    {
        public long Serial { get; set; }
        public string Name { get; set; }
        public string ProductName { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductId { get; set; }
        /// <summary>
        /// Nullable, unlike UnitCode and ProductCode, so a formula may have no store.
        /// </summary>
        public long? StoreCode { get; set; }
        public string StoreName { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
        public string Version { get; set; }
        public string Summary { get; set; }
        public DateTime? RegDate { get; set; }
        public string RegDateLocal { get; set; }
    }
}
