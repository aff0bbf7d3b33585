/*
 * States a product's quantity in one store and unit, optionally for a property value, with an
 * optional formula name and a nullable FormulaSerial.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductQtyDto
{
    public long Code { get; set; }
    public long? PropertyCode { get; set; }
    public string Name { get; set; }
    public string Id { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public long StoreCode { get; set; }
    public string StoreName { get; set; }
    public decimal Qty { get; set; }
    public string FormulaName { get; set; }
    public long? FormulaSerial { get; set; }
}
