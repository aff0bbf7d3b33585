/*
 * Models tag rows that tie a product, unit and barcodes to a store handling by its code, each with
 * two nullable counts, and a filter that selects tags by that code with a boolean flag.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class TagModel
{
    public long TagId { get; set; }
    public long ProductCode { get; set; }
    public string ProductName { get; set; }
    public string UnitName { get; set; }
    public string ProductId { get; set; }
    public long StoreHandlingCode { get; set; }
    public decimal? FirstCounting { get; set; }
    public decimal? SecondCounting { get; set; }
    public long? PartCode { get; set; }
    public string Barcodes { get; set; }
}
public class TagFilterParamModel
{
    public long StoreHandlingCode { get; set; }
    public bool NoCountingOnly { get; set; }
}
