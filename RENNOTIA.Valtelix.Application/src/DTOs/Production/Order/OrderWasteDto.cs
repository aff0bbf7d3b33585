namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    /// <summary>
    /// Waste an order is expected to yield, totalled per product over its formulas.
    /// </summary>
    public class OrderWasteDto
    {
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductName { get; set; }
        public decimal Qty { get; set; }
        public string UnitName { get; set; }
        public long UnitCode { get; set; }
        public long StoreCode { get; set; }
    }
}
