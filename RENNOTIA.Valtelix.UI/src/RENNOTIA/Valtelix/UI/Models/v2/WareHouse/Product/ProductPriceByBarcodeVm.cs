/*
 * Pairs a long store code with a barcode string for a price lookup.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.Product;

public sealed class ProductPriceByBarcodeVm
{
    public long StoreCode { get; set; }
    public string Barcode { get; set; }
}
