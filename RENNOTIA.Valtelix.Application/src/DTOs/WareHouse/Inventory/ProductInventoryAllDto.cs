namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;

/// <summary>
/// Inventory of one product (or one variant of it) up to a date, in the main unit: Inventory in the
/// given store, InventoryAll over every store. Both are null for a product with no movement.
/// </summary>
public class ProductInventoryAllDto
{
    public long ProductCode { get; set; }
    public long? PropertyCode { get; set; }
    public long MainUnitCode { get; set; }
    public decimal? Inventory { get; set; }
    public decimal? InventoryAll { get; set; }
    public long StoreCode { get; set; }
}
