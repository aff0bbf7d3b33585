/*
 * Holds a product's string Id alongside an optional long Code.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.Product;

public sealed class ProductCodeIdVm
{
    public string Id { get; set; }
    public long? Code { get; set; }
}
