using RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

/// <summary>
/// Write model for creating or editing a product; the detail and list shapes return the same data
/// with resolved names added.
/// </summary>
public class ProductCommandDto
{
    public string Name { get; set; }
    public string Summary { get; set; }
    public string Id { get; set; } // id of product in global world like barcode
    public long UnitCode { get; set; } // General-Only Unit
    public long GroupCode { get; set; }// Product Group Code
    public byte TaxTypeCode { get; set; }

    /// <summary>
    /// Nullable here, unlike the plain bool on the read shapes, so a request can leave the flag
    /// unset.
    /// </summary>
    public bool? TaxInPrice { get; set; } // if be taxInPrice then when put price then price include tax and we change price without tax but price-calculate-tax
    // Product Details
    public string Made { get; set; }
    public string Model { get; set; }
    public string Shelf { get; set; }
    public decimal? OrderCountAlarm { get; set; }
    public decimal? OrderCountDefault { get; set; }
    public decimal? OrderCountMax { get; set; }
    public bool CanSale { get; set; }
    public bool IsInEShop { get; set; } // Show in other shop like torab or eshop
    public bool? CanReturn { get; set; }
    //Price
    public decimal? BuyPrice { get; set; }
    public decimal? SalePrice { get; set; }// sale price without hot selling price !!! only normal price
    // Picture
    public byte[] PicThumb { get; set; } // thumb picture for fast download
    //Settings
    public bool IsServices { get; set; }
    public List<ProductTrackingState> TrackingStates { get; set; }
    /// <summary>
    /// Serialized as the enum member name rather than its number, so clients send and receive text
    /// for this value.
    /// </summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
    public BarcodeType BarcodeType { get; set; }
    public List<long> Stores { get; set; }//StoreCodes
    public List<string> Barcodes { get; set; }//barcodes for labeling
    // Secondaries Unit
    public List<SecondaryUnitCommandDto> SecondaryUnits { get; set; }//Secondaries Unit
    //property Name
    public List<string> PropertyNames { get; set; }//Select One Or two from 5 property
    /// <summary>
    /// Each entry is one variant whose Value1..Value5 fill the slots named by PropertyNames in the
    /// same order.
    /// </summary>
    public List<ProductPropertyValueCommandDto> PropertyValues { get; set; }// general property 

    public int? FinanceDepartmentGroup { get; set; } //gerouh-e-hesabdari
    // Service Account

    public Application.DTOs.Accounting.Account.Params.AccountParamDto SaleServiceAccount { get; set; }
    public Application.DTOs.Accounting.Account.Params.AccountParamDto PurchaseServiceAccount { get; set; }
    public string TechnicalCode { get; set; } //this is Technical Code(kodfani) for Torob in way of torob code and no relative to product code and no required if not set

    public string TaxId { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }
    public byte? NatureCode  { get; set; }//goodsort
    /// <summary>
    /// Modifier codes are short to match ModifierDto.Code; the detail shape returns them as code
    /// and name pairs.
    /// </summary>
    public IEnumerable<short> Modifiers { get; set; }

}
