namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

/// <summary>
/// Price data for one product or variant in one unit, used to build an invoice line.
/// </summary>
public class ProductPriceDto
{
    public long Code { get; set; }
    public long? PropertyCode { get; set; }
    public string Name { get; set; } // product and property
    public long UnitCode { get; set; }
    public decimal Price { get; set; } // Price for count 1 and exacting a unit
    public decimal Fee { get; set; }
    /// <summary>
    /// Read together with DiscountIsPercent: 10 means 10 percent when set, else an amount of 10 per
    /// item.
    /// </summary>
    public decimal Discount { get; set; } //Discount can be a percent or an amount per item
    public bool DiscountIsPercent { get; set; }
    public byte TaxTypeCode { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }

    public bool TaxInPrice { get; set; }
    /// <summary>
    /// Discount result as an amount, as against the raw Discount input.
    /// </summary>
    public decimal CalDiscount { get; set; }

}
