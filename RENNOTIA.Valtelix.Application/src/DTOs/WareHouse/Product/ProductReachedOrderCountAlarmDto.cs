/*
 * Reports a product's remaining quantity in one store, with its unit name, for order alarm
 * listings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductReachedOrderCountAlarmDto
{
    public decimal QtyRemained { get; set; }
    public long StoreCode { get; set; }
    public string StoreName { get; set; }
    public string Name { get; set; }
    public long Code { get; set; }
    public string Id { get; set; }
    public string UnitName { get; set; } // qty unit like 'kg'
}
