/*
 * One inventory quantity for each tracking group, where serial number, expiry date and product id
 * are all kept as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;

public class ProductInventoryGroupedbyTrackingDto
{
    public string SerialNumber { get; set; }
    public string ExpireDate { get; set; }
    public string ProductId { get; set; }
    public decimal Inventory { get; set; }
}
