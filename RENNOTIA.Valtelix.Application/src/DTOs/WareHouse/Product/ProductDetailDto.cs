using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

/// <summary>
/// Full read model of one product, with each code paired with a name or a nested object for
/// display.
/// </summary>
public sealed class ProductDetailDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string Id { get; set; } // id of product in global world like barcode
    public string Made { get; set; }
    public string Model { get; set; }
    public string Shelf { get; set; }
    public string Summary { get; set; }

    public decimal? OrderCountAlarm { get; set; }
    public decimal? OrderCountDefault { get; set; }
    public decimal? OrderCountMax { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }

    /// <summary>
    /// Declared long here but int? on the command shape, so values read back always fit the wider
    /// type.
    /// </summary>
    public long? FinanceDepartmentGroup { get; set; } //finance-department-group
    public bool CanSale { get; set; }
    /// <summary>
    /// Plain bool here while the command shape allows null.
    /// </summary>
    public bool CanReturn { get; set; }
    public bool IsServices { get; set; }
    public bool IsInEShop { get; set; } // Show in other shop like torab or eShop
    public bool TaxInPrice { get; set; } // if be taxInPrice then when put price then price include tax and we change price without tax but price-calculate-tax

    public decimal? BuyPrice { get; set; }
    public decimal? SalePrice { get; set; }

    public IEnumerable<string> Barcodes { get; set; }
    public IEnumerable<SecondaryUnitDto> SecondaryUnits { get; set; } // Secondaries Unit
    public IEnumerable<string> PropertyNames { get; set; }// Select One Or two from 5 property
    public IEnumerable<PropertyValueDto> PropertyValues { get; set; }
    public IEnumerable<ProductTrackingState> TrackingStates { get; set; }
    public IEnumerable<CodeNameModel> Stores { get; set; }
    public IEnumerable<CodeNameModel> Modifiers { get; set; }

    public string TechnicalCode { get; set; } //this is technical Code(kodfani) for torob in way of torob code and no relative to product code and no required if not set
    public string TaxId { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public long GroupCode { get; set; }
    public string GroupName { get; set; }
    public byte TaxTypeCode { get; set; }
    public string TaxTypeName { get; set; }
    /// <summary>
    /// Stored as a short code with a name, while the command shape carries the BarcodeType enum as
    /// text.
    /// </summary>
    public short BarcodeTypeCode { get; set; }
    public string BarcodeTypeName { get; set; }
    public byte[] PicThumb { get; set; } // thumb picture for fast download
    public AccountDto SaleServiceAccount { get; set; }
    public AccountDto PurchaseServiceAccount { get; set; }

    /// <summary>
    /// Nested objects that repeat UnitCode, GroupCode and TaxTypeCode with their full data.
    /// </summary>
    public UnitDto MainUnit { get; set; }
    public ProductGroupDto Group { get; set; }
    public CodeNameModel Tax { get; set; }
    public CodeNameModel BarcodeType { get; set; }
    
    /// <summary>
    /// Non-nullable here but nullable on the command and list shapes.
    /// </summary>
    public byte NatureCode  { get; set; }
}
