using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;

/// <summary>
/// A product (goods or a service), stored in Kala, with its barcodes, permitted stores, secondary
/// units, property (variant) names and values, service accounts and modifiers. TrackingState holds
/// the tracking states as their ints joined by commas ("0" for none).
/// </summary>
[Table("Kala")]
public class Product
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string Id { get; set; } = null!;
    public string? Made { get; set; }
    public decimal? BuyPrice { get; set; }
    public decimal? SalePrice { get; set; }
    public bool IsServices { get; set; }
    public int BarcodeType { get; set; }
    public bool? TaxInPrice { get; set; }
    public bool? CanReturn { get; set; }
    public byte[]? PicThumb { get; set; }
    public string? TechnicalCode { get; set; }
    public string? TaxId { get; set; }
    public int? FinanceDepartmentGroup { get; set; }
    public string TrackingState { get; set; } = "0";
    public byte TaxTypeCode { get; set; }
    public bool IsInEShop { get; set; }
    public string? Model { get; set; }
    public string? Shelf { get; set; }
    public decimal? OrderCountMax { get; set; }
    public decimal? OrderCountDefault { get; set; }
    public decimal? OrderCountAlarm { get; set; }
    public string? Summary { get; set; }
    public bool CanSale { get; set; }
    public long UnitCode { get; set; }
    public long GroupCode { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }
    public byte? NatureCode { get; set; }

    public List<string> Barcodes { get; set; } = [];
    public List<long> Stores { get; set; } = [];
    public List<ProductSecondaryUnit> SecondaryUnits { get; set; } = [];
    /// <summary>
    /// The link of the main unit, with ratio 1.
    /// </summary>
    public ProductSecondaryUnit? MainUnitLink { get; set; }
    public List<string> PropertyNames { get; set; } = [];
    public List<ProductPropertyValue> PropertyValues { get; set; } = [];
    public ProductServiceAccount? SaleServiceAccount { get; set; }
    public ProductServiceAccount? PurchaseServiceAccount { get; set; }
    public List<short> Modifiers { get; set; } = [];

    public Product()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public Product(string name, string id, string? made, decimal? buyPrice, decimal? salePrice, bool isServices,
        int barcodeType, bool? taxInPrice, bool? canReturn, byte[]? picThumb, string? technicalCode, string? taxId,
        int? financeDepartmentGroup, string trackingState, byte taxTypeCode, bool isInEShop, string? model,
        string? shelf, decimal? orderCountMax, decimal? orderCountDefault, decimal? orderCountAlarm, string? summary,
        bool canSale, long unitCode, long groupCode, decimal? weight, decimal? volume, byte? natureCode,
        long? code = null)
    {
        Name = name;
        Id = id;
        Made = made;
        BuyPrice = buyPrice;
        SalePrice = salePrice;
        IsServices = isServices;
        BarcodeType = barcodeType;
        TaxInPrice = taxInPrice;
        CanReturn = canReturn;
        PicThumb = picThumb;
        TechnicalCode = technicalCode;
        TaxId = taxId;
        FinanceDepartmentGroup = financeDepartmentGroup;
        TrackingState = trackingState;
        TaxTypeCode = taxTypeCode;
        IsInEShop = isInEShop;
        Model = model;
        Shelf = shelf;
        OrderCountMax = orderCountMax;
        OrderCountDefault = orderCountDefault;
        OrderCountAlarm = orderCountAlarm;
        Summary = summary;
        CanSale = canSale;
        UnitCode = unitCode;
        GroupCode = groupCode;
        Weight = weight;
        Volume = volume;
        NatureCode = natureCode;
        Code = code ?? 0;
    }

    public void AddBarcode(string barcode)
    {
        Barcodes.Add(barcode);
    }

    public void AddStore(long storeCode)
    {
        Stores.Add(storeCode);
    }

    /// <summary>
    /// Adds a secondary unit with its ratio to the main unit.
    /// </summary>
    public void AddUnit(long unitCode, decimal ratio, decimal? weight, decimal? volume, bool isVariableRate, bool isDefault)
    {
        SecondaryUnits.Add(new ProductSecondaryUnit(Code, unitCode, ratio, weight, volume, isVariableRate, isDefault));
    }

    /// <summary>
    /// Links the main unit to the product with ratio 1 and the product's own weight and volume.
    /// </summary>
    public void AddUnitLink(long unitCode)
    {
        MainUnitLink = new ProductSecondaryUnit(Code, unitCode, 1, Weight, Volume, false, false);
    }

    /// <summary>
    /// A null list leaves the property names empty.
    /// </summary>
    public void AddPropertyNames(List<string>? propertyNames)
    {
        if (propertyNames is not null)
            PropertyNames.AddRange(propertyNames);
    }

    /// <summary>
    /// Adds a variant. A variant without a code is new; one with a code is a stored variant.
    /// </summary>
    public void AddPropertyValue(string barcode, string? value1, string? value2, string? value3, string? value4,
        string? value5, string? colorValue1, string? colorValue2, string? colorValue3, string? colorValue4,
        string? colorValue5, decimal? orderCountAlarm, decimal? orderCountDefault, decimal? buyPrice,
        string? shelf, decimal? salePrice, long? code = null)
    {
        PropertyValues.Add(new ProductPropertyValue
        {
            Code = code,
            ProductCode = Code,
            Barcode = barcode,
            Value1 = value1,
            Value2 = value2,
            Value3 = value3,
            Value4 = value4,
            Value5 = value5,
            ColorValue1 = colorValue1,
            ColorValue2 = colorValue2,
            ColorValue3 = colorValue3,
            ColorValue4 = colorValue4,
            ColorValue5 = colorValue5,
            OrderCountAlarm = orderCountAlarm,
            OrderCountDefault = orderCountDefault,
            BuyPrice = buyPrice,
            Shelf = shelf,
            SalePrice = salePrice,
        });
    }

    /// <summary>
    /// No subsidiary account means no sale service account.
    /// </summary>
    public void AddSaleServiceAccount(long? subsidiaryCode, long? detailCode, long? costCenterCode, long? projectCode)
    {
        SaleServiceAccount = subsidiaryCode.HasValue
            ? new ProductServiceAccount(subsidiaryCode.Value, detailCode, costCenterCode, projectCode)
            : null;
    }

    /// <summary>
    /// No subsidiary account means no purchase service account.
    /// </summary>
    public void AddPurchaseServiceAccount(long? subsidiaryCode, long? detailCode, long? costCenterCode, long? projectCode)
    {
        PurchaseServiceAccount = subsidiaryCode.HasValue
            ? new ProductServiceAccount(subsidiaryCode.Value, detailCode, costCenterCode, projectCode)
            : null;
    }

    public void AddModifier(short modifierCode)
    {
        Modifiers.Add(modifierCode);
    }
}
