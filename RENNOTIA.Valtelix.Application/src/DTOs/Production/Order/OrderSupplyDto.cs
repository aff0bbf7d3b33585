/*
 * Gives one product's supply position for an order in a store: the required quantity, the quantity
 * held in inventory and the deficit.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderSupplyDto
    {
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public string ProductName { get; set; }
        public decimal Qty { get; set; }
        public decimal InventoryQty { get; set; }
        /// <summary>
        /// DeficitQty is its own decimal, supplied by whoever fills the row, and is not calculated
        /// from Qty and InventoryQty here.
        /// </summary>
        public decimal DeficitQty { get; set; }
        public string UnitName { get; set; }
        public long UnitCode { get; set; }
        public long StoreCode { get; set; }
    }
}
