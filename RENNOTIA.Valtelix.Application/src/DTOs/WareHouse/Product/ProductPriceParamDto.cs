/*
 * Identifies a product by a long code, an optional property code and a unit code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductPriceParamDto
{
    public long Code { get; set; }
    public long? PropertyCode { get; set; }
    public long UnitCode { get; set; }
}
