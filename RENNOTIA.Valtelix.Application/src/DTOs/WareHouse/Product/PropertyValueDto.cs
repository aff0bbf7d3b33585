/*
 * Returns a product property value with the same fields as ProductPropertyValueCommandDto;
 * ProductDetailDto.PropertyValues holds these.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class PropertyValueDto
{
    public string Name { get; set; }
    public long? Code { get; set; }
    public string Barcode { get; set; }
    public string Value1 { get; set; } // 'white' 'red' 'blue'
    public string Value2 { get; set; } // 'XL' 'L' 'M'
    public string Value3 { get; set; }
    public string Value4 { get; set; }
    public string Value5 { get; set; }

    public string ColorValue1 { get; set; }//'#ffffff' '#555dfdd'
    public string ColorValue2 { get; set; }
    public string ColorValue3 { get; set; }
    public string ColorValue4 { get; set; }
    public string ColorValue5 { get; set; }

    /// <summary>
    /// Order counts, shelf and prices set per value, apart from the product-wide fields of the same
    /// names.
    /// </summary>
    public decimal? OrderCountAlarm { get; set; }
    public decimal? OrderCountDefault { get; set; }
    public string Shelf { get; set; }
    public decimal? BuyPrice { get; set; }
    public decimal? SalePrice { get; set; }
}
