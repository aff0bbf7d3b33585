/*
 * Gives one product's inventory amount in one store, with the unit's code, name and decimal count.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductInventoryDto
{
    public string Name { get; set; }
    public long Code { get; set; }
    public string Id { get; set; }
    public long StoreCode { get; set; }
    public string StoreName { get; set; }
    public decimal InventoryAmount { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public int UnitDecimalCount { get; set; }
}
