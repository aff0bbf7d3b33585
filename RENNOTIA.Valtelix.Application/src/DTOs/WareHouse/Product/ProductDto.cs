namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

/// <summary>
/// Flat list row of a product; lists such as barcodes, tracking states and stores arrive as single
/// strings.
/// </summary>
public class ProductDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string Id { get; set; } // id of product in global world like barcode
    public string TechnicalCode { get; set; }
    public long UnitCode { get; set; }// General-Only Unit
    public string UnitName { get; set; }// General-Only Unit
    public long GroupCode { get; set; }// Product Group Code
    public string GroupName { get; set; }// Product Group Code
    public string Made { get; set; }
    public string Model { get; set; }
    public string Shelf { get; set; }
    public string Summary { get; set; }
    /// <summary>
    /// Defaults to empty so BarcodeList can call Trim without a null check, unless the setter is
    /// given null.
    /// </summary>
    public string Barcodes { get; set; } = "";
    public decimal? OrderCountAlarm { get; set; }
    public decimal? OrderCountDefault { get; set; }
    public decimal? OrderCountMax { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }

    public long? FinanceDepartmentGroup { get; set; }
    public bool CanSale { get; set; }
    public bool CanReturn { get; set; }
    public bool IsServices { get; set; }
    public bool IsInEShop { get; set; } // Show in other shop like torab or Eshop
    public bool TaxInPrice { get; set; } // if be taxInPrice then when put price then price include tax and we change price without tax but price-calculate-tax

    public decimal? BuyPrice { get; set; }
    public decimal? SalePrice { get; set; }

    public string TrackingStates { get; set; }
    public string TrackingStatesName { get; set; }
    public string TaxId { get; set; }
    public byte TaxTypeCode { get; set; }
    public string TaxTypeName { get; set; }
    public short BarcodeTypeCode { get; set; }
    public string BarcodeTypeName { get; set; }
    public byte[] PicThumb { get; set; } // thumb picture for fast download
    /// <summary>
    /// Number of decimal places allowed for quantities in the main unit.
    /// </summary>
    public short UnitDecimalCount { get; set; }
    public bool HasPicThumb { get; set; }
    /// <summary>
    /// Splits the comma separated Barcodes into trimmed, non-empty parts, e.g. " 123, ,456 " gives
    /// 123 and 456; a blank string gives none.
    /// </summary>
    public IEnumerable<String> BarcodeList => string.IsNullOrEmpty(this.Barcodes.Trim().TrimEnd().TrimStart()) ? Enumerable.Empty<string>() : Barcodes.Split(',').Select(b => b.Trim()).Where(b => !string.IsNullOrEmpty(b));
    public byte? NatureCode { get; set; }
    public string NatureName { get; set; }
    /// <summary>
    /// Stock in one store next to stock over all stores.
    /// </summary>
    public decimal InventoryInStore { get; set; }
    public decimal InventoryAll { get; set; }
    public string Stores { get; set; }
}
