namespace RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;

/// <summary>
/// One variant of a product: up to five property values (with colours), its own barcode, prices,
/// shelf and order counts. Code is null for a variant not stored yet.
/// </summary>
public class ProductPropertyValue
{
    public long? Code { get; set; }
    public long ProductCode { get; set; }
    public string Barcode { get; set; } = null!;
    public string? Value1 { get; set; }
    public string? Value2 { get; set; }
    public string? Value3 { get; set; }
    public string? Value4 { get; set; }
    public string? Value5 { get; set; }
    public string? ColorValue1 { get; set; }
    public string? ColorValue2 { get; set; }
    public string? ColorValue3 { get; set; }
    public string? ColorValue4 { get; set; }
    public string? ColorValue5 { get; set; }
    public decimal? OrderCountAlarm { get; set; }
    public decimal? OrderCountDefault { get; set; }
    public decimal? BuyPrice { get; set; }
    public string? Shelf { get; set; }
    public decimal? SalePrice { get; set; }
}
