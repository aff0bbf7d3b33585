/*
 * Plain data classes that carry sale documents, products, prices, stock, point-of-sale sessions
 * and payments between the UI and the application layer. None of them has methods or logic: every
 * member is an auto-property, and any value one member holds is never derived from another inside
 * these classes. Some properties start with a value: several product codes start at -1, sale and
 * return flags start true, and a number of lists are created empty, while other lists and all
 * reference properties without an initializer stay null until assigned. Several classes extend
 * others to add display names, tracking data or stock to a base shape.
 */
using System;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Models;
using System.ComponentModel.DataAnnotations;

namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// Tax settings for one entry, keyed by CodeSl_Tax; the date appears both as a nullable
    /// DateTime and as a separate local string, and nothing here keeps the two in step.
    /// </summary>
    public class TaxDetailModel
    {
        public long CodeSl_Tax { get; set; }
        public DateTime? FromDate { get; set; }
        public string? FromDateLocal { get; set; }
        public decimal TaxValue { get; set; }
        public decimal TollValue { get; set; }
        public string? Description { get; set; }
    }
    public partial class SaleDocumentModel
    {
        /// <summary>
        /// Header and the article list are created with the instance, so a freshly built document
        /// never has them null and articles can be added at once.
        /// </summary>
        public SaleDocumentHeaderModel Header { get; set; } = new();
        public List<SaleArticleViewModel> Artikles { get; set; } = new();
    }
    /// <summary>
    /// One article row of a sale document, combining the row's own amounts with copies of product,
    /// unit, currency, store and customer values for display and editing.
    /// </summary>
    public class SaleArticleViewModel
    {
        public long? Index { get; set; }
        public long? Code { get; set; }
        public long? DocumentCode { get; set; }

        /// <summary>
        /// Tax, Toll and ValueAdded are nullable and have no initializer, so a new row reports null
        /// rather than zero for them.
        /// </summary>
        public decimal? Tax { get; set; }
        public decimal? Toll { get; set; }
        public decimal? ValueAdded { get; set; }

        // product
        public long? ProductCode { get; set; }
        public string? ProductId { get; set; }
        public long? ProductBarcodeType { get; set; }
        public string? ProductName { get; set; }
        public long? ProductTaxTypeCode { get; set; }
        public decimal? ProductTax { get; set; }
        public decimal? ProductToll { get; set; }
        public bool ProductTaxInPrice { get; set; }
        public bool ProductCanReturn { get; set; }
        public string? ProductStateSerialCode { get; set; }
        public bool ProductIsServices { get; set; }
        public long UnitCode { get; set; }
        public long UnitDecimalCount { get; set; }
        /// <summary>
        /// Non-nullable strings such as UnitName have no initializer, so they are null until the
        /// caller assigns them.
        /// </summary>
        public string UnitName { get; set; }
        public bool IsVariableRateUnit { get; set; }

        public decimal? Discount { get; set; }
        public decimal? SumPrice { get; set; }
        public decimal? NetPrice { get; set; }
        /// <summary>
        /// Amount and AmountInMainUnit are separate settable values next to Ratio; no member here
        /// computes one from another, so whoever sets one must set the other.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal AmountInMainUnit { get; set; }
        public string? ProductSerialNumber { get; set; }
        public string? Summery { get; set; }
        public string? TrackingCode { get; set; }
        public string? TrackingDate { get; set; }
        public decimal? Price { get; set; }
        public decimal? MainPrice { get; set; }
        public bool IsMabna { get; set; }
        public long? ArticleBaseCode { get; set; }
        public decimal RemainAmount { get; set; }
        public string ProductUnitName { get; set; }
        public decimal Ratio { get; set; }
        public int CurrencyDecimalCount { get; set; }
        public long CurrencyCode { get; set; }
        public decimal CurrencyRate { get; set; }
        public string StoreName { get; set; }
        public bool IsSelected { get; set; }
        public long? AccDocumentCode { get; set; }
        public long StoreCode { get; set; }
        public decimal? FixedPrice { get; set; }
        public bool NumberingSave { get; set; }
        public long DocumentTypeParentCode { get; set; }
        public string? ProductTaxId { get; set; }
        public string? ExpireDate { get; set; }
        public long CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string DocumentTypeName { get; set; }
        public long? PropertyCode { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Volume { get; set; }
        public DateTime DocumentDate { get; set; }
        /// <summary>
        /// The document date is carried twice, as a DateTime and as a local string, with no link
        /// kept between them.
        /// </summary>
        public string DocumentDateLocal { get; set; }
        public string MainUnitName { get; set; }
        public bool IsCancelledBase { get; set; }
        public long __RC { get; set; }
        public long RowNumber { get; set; }
    }

    /// <summary>
    /// Compact product shape; Code and CodeGroup start at -1 rather than 0, so an unset instance
    /// can be told apart from one given code 0.
    /// </summary>
    public class ProductLiteModel
    {
        public long Code { get; set; } = -1;
        public long CodeGroup { get; set; } = -1;
        public string Name { get; set; }
        public long UnitCode { get; set; }
        public string Made { get; set; }
        public string Model { get; set; }
        public string Summery { get; set; }
        public long? BarcodeType { get; set; }
        public string Id { get; set; }
        public bool IsServices { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// CanSale starts true and StateSerial starts as the string "0", so an instance built
        /// without these values reports those defaults.
        /// </summary>
        public bool CanSale { get; set; } = true;
        public string StateSerial { get; set; } = "0";
        public long __RC { get; set; }
        public int __RowNo_ { get; set; }
    }

    /// <summary>
    /// Full editable product record with prices, order counts, barcodes, stores, second units and
    /// part properties.
    /// </summary>
    public class ProductParamModel
    {
        public long Code { get; set; } = -1;
        public long CodeGroup { get; set; } = -1;
        public string Name { get; set; }
        public string Made { get; set; }
        public string Model { get; set; }
        public string Shelf { get; set; }
        public string Summery { get; set; }
        public string Id { get; set; }
        public decimal? BuyPrice { get; set; }
        public decimal? SalePrice { get; set; }
        public long? BarcodeType { get; set; }
        public string BarcodeTypeName { get; set; }
        public string StateSerialName { get; set; }
        public long? TaxTypeCode { get; set; }
        public bool IsServices { get; set; }
        /// <summary>
        /// OrderCountAlarm is nullable but starts at 0, so it is null only if a caller sets it to
        /// null.
        /// </summary>
        public long?  OrderCountAlarm { get; set; } = 0;
        public long OrderCountDefault { get; set; } = 0;
        public long OrderCountMax { get; set; } = 0;
        public bool CanSale { get; set; } = true;
        public bool CanReturn { get; set; } = true;
        /// <summary>
        /// StateSerial is typed as object but starts holding the string "0"; code reading it has to
        /// handle whatever type was assigned later.
        /// </summary>
        public object StateSerial { get; set; } = "0";
        /// <summary>
        /// The thumbnail bytes and the HasPicThumb flag are separate properties, so the flag is not
        /// updated when PicThumb changes.
        /// </summary>
        public byte[] PicThumb { get; set; }
        public string FileImage { get; set; }
        public bool IsInEShop { get; set; }
        public long UnitCode { get; set; }
        public int UnitDecimalCount { get; set; }
        /// <summary>
        /// Barcodes, Stores, SecondUnits and ProductPartPropertyName are all created with the
        /// instance, so they are non-null on a new object and can be filled directly.
        /// </summary>
        public List<BarcodeModel> Barcodes { get; set; } = new List<BarcodeModel>();
        public long? MoainCode { get; set; }
        public long? TafsilCode { get; set; }
        public long? CostCenterCode { get; set; }
        public long? ProjectCode { get; set; }

        public List<CodeNameModel> Stores { get; set; } = new List<CodeNameModel>();
        public bool HasPicThumb { get; set; }
        public bool TaxInPrice { get; set; }
        public int __RowNo_ { get; set; }
        public long __RC { get; set; }
        public string BarcodeString { get; set; }
        public long? FinanceGroup { get; set; }
        public string TechnicalCode { get; set; }
        public string TaxId { get; set; }
        public List<ProductSecondUnit> SecondUnits { get; set; } = new();
        public ProductPartPropertyName ProductPartPropertyName { get; set; } = new ProductPartPropertyName();
    }

    /// <summary>
    /// Adds stock counts and display names to the product record; the Moain, Tafsil, cost center
    /// and project names sit beside the codes inherited from ProductParamModel.
    /// </summary>
    public class ProductModel : ProductParamModel
    {
        public decimal InventoryInStore { get; set; }
        public decimal InventoryAll { get; set; }
        public string MoainName { get; set; }
        public string TafsilName { get; set; }
        public string CostCenterName { get; set; }
        public string ProjectName { get; set; }
        public string NameGroup { get; set; }
        public string UnitName { get; set; }
        public string TaxTypeName { get; set; }
        public string GroupId { get; set; }
    }

    /// <summary>
    /// The five NameProperty slots are column names for the list of parts below, whose Property01
    /// to Property05 and Color01 to Color05 follow the same numbering.
    /// </summary>
    public class ProductPartPropertyName
    {
        public string NameProperty01 { get; set; }
        public string NameProperty02 { get; set; }
        public string NameProperty03 { get; set; }
        public string NameProperty04 { get; set; }
        public string NameProperty05 { get; set; }
        public List<ProductPartProperty> ProductPartProperty { get; set; } = new List<ProductPartProperty>();
    }
    /// <summary>
    /// One product part with its own code, barcode, up to five property values and colors, and
    /// optional part-level prices and order counts.
    /// </summary>
    public class ProductPartProperty
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        public string? Property01 { get; set; }
        public string? Property02 { get; set; }
        public string? Property03 { get; set; }
        public string? Property04 { get; set; }
        public string? Property05 { get; set; }
        public string? Color01 { get; set; }
        public string? Color02 { get; set; }
        public string? Color03 { get; set; }
        public string? Color04 { get; set; }
        public string? Color05 { get; set; }
        public decimal? SalePrice { get; set; }
        public decimal? BuyPrice { get; set; }
        /// <summary>
        /// Unlike ProductParamModel, where the order counts are long, here they are nullable
        /// decimals with no default.
        /// </summary>
        public decimal? OrderCountAlarm { get; set; }
        public decimal? OrderCountDefault { get; set; }
        public string? Shelf { get; set; }

    }

    /// <summary>
    /// Extra unit for a product; Ratio is a plain decimal and nothing here checks that it is
    /// nonzero.
    /// </summary>
    public class ProductSecondUnit
    {
        public string NameUnit { get; set; }
        public long CodeUnit { get; set; }
        public decimal Ratio { get; set; }
    }

    /// <summary>
    /// Product summary with group and unit names; Barcodes has no initializer here, so it is null
    /// on a new instance unlike the list in ProductParamModel.
    /// </summary>
    public class ProductLiteWithBarcodeModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string Id { get; set; }
        public string TechnicalCode { get; set; }
        public long GroupCode { get; set; }
        public string GroupName { get; set; }
        public string GroupFullName { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
        public List<BarcodeModel> Barcodes { get; set; }
    }
    /// <summary>
    /// Adds a per-serial inventory list and an optional part code; its __RowNo_ is long, whereas
    /// ProductLiteModel and ProductParamModel declare it as int.
    /// </summary>
    public class ProductGroupedByPropertyModel : ProductLiteWithBarcodeModel
    {
        public List<ProductInventoryModel> SerialList { get; set; }
        public long? CodePart { get; set; }
        public long __RowNo_ { get; set; }
        public long __RC { get; set; }
    }
    /// <summary>
    /// Id and ProductCode are nullable, so a barcode can exist in memory before it is tied to
    /// either value.
    /// </summary>
    public class BarcodeModel
    {
        public long? Id { get; set; }
        public long? ProductCode { get; set; }
        public string ProductId { get; set; }
        public string Barcode { get; set; }
    }

    /// <summary>
    /// Discount is a whole number held in a long and its kind in the int DiscountType; both date
    /// bounds are nullable and also come as local strings.
    /// </summary>
    public class ProductDiscountModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public long ProductCode { get; set; }
        public string ProductName { get; set; }
        public long? CodePart { get; set; }
        public long Discount { get; set; }
        public int DiscountType { get; set; }
        public bool IsRequired { get; set; }
        public DateTime? FromDate { get; set; }
        public string? FromDateLocal { get; set; }
        public DateTime? ToDate { get; set; }
        public string? ToDateLocal { get; set; }
    }

    /// <summary>
    /// Price for one unit of a product; IsDefaultUnit marks one unit among several, but nothing
    /// here prevents more than one being marked.
    /// </summary>
    public class ProductUnitPriceModel
    {
        public string ProductId { get; set; }
        public string UnitName { get; set; }
        public long UnitCode { get; set; }
        public int UnitDecimalCount { get; set; }
        public decimal Price { get; set; }
        public decimal Ratio { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Volume { get; set; }
        public bool IsVariableRateUnit { get; set; }
        public bool IsDefaultUnit { get; set; }
    }

    /// <summary>
    /// Stock of one serial number for a product, with an optional expiry kept as a string.
    /// </summary>
    public class ProductInventoryModel
    {
        public string SerialNumber { get; set; }
        public decimal Count { get; set; }
        public string ProductId { get; set; }
        public string ExpireDate { get; set; }
    }
    /// <summary>
    /// Adds tracking date and code, both as strings, to the per-serial inventory.
    /// </summary>
    public class ProductInventoryModelWithTracking : ProductInventoryModel
    {
        public string TrackingDate { get; set; }
        public string TrackingCode { get; set; }
    }

    /// <summary>
    /// Tax and Toll are nullable here while TaxTypeCode is required, so a product can carry a tax
    /// type with no rates filled in.
    /// </summary>
    public class ProductTaxModel
    {
        public long ProductCode { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public long TaxTypeCode { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Toll { get; set; }
    }

    /// <summary>
    /// Groups a product with its price statistics and one inventory figure; none of the three is
    /// created with the instance.
    /// </summary>
    public class ProductDetailModel
    {
        public ProductModel Product { get; set; }
        public PriceStatModel LastPrice { get; set; }
        public decimal Inventory { get; set; }
    }

    /// <summary>
    /// Four price figures as plain decimals, defaulting to zero when not set.
    /// </summary>
    public class PriceStatModel
    {
        public decimal LastPriceOut { get; set; }
        public decimal LastPriceIn { get; set; }
        public decimal AvgPriceIn { get; set; }
        public decimal AvgPriceOut { get; set; }
    }

    /// <summary>
    /// Same statistics as PriceStatModel, but the two last prices carry a detail object with
    /// currency, date and customer instead of a bare number.
    /// </summary>
    public class PriceStat2Model
    {
        public LastPriceDetailModel LastPriceOut { get; set; }
        public LastPriceDetailModel LastPriceIn { get; set; }
        public decimal AvgPriceIn { get; set; }
        public decimal AvgPriceOut { get; set; }
    }
    /// <summary>
    /// Detail of one recorded price; DecimalCount travels with the currency data, and the date
    /// appears both as nullable DateTime and as separate date and time strings.
    /// </summary>
    public class LastPriceDetailModel
    {
        public decimal Fi { get; set; }
        public long CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
        public decimal CurrencyRate { get; set; }
        public int DecimalCount { get; set; }
        public string DateLocal { get; set; }
        public string Time { get; set; }
        public long CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public DateTime? Date { get; set; }
    }
    /// <summary>
    /// User-defined product group holding only product codes; the list is created empty with the
    /// instance.
    /// </summary>
    public class LocalProductGroupModel
    {
        public int Priority { get; set; }
        public string GroupName { get; set; }
        public string UserCode { get; set; }
        public List<long> Products { get; set; } = new List<long>();
    }

    /// <summary>
    /// Price row whose prices and discount are strings, with IsPercent telling how Discount is
    /// meant and DecimalCount giving the precision to apply.
    /// </summary>
    public class KalaPriceModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string Shenaseh { get; set; }
        public string NameUnit { get; set; }
        public string Unit { get; set; }
        public string NewPrice { get; set; }
        public string NewBuyPrice { get; set; }
        public string TaxType { get; set; }
        public string Discount { get; set; }
        public bool IsPercent { get; set; }
        public int DecimalCount { get; set; }
        public int State_SerialKala { get; set; }
        public decimal ZaribTabdil { get; set; }
    }

    /// <summary>
    /// Extends the plain price statistics with store stock, a last price, a thumbnail held as a
    /// string rather than bytes, and the unit name.
    /// </summary>
    public class ProductShopDetailModel: PriceStatModel
    {
        public decimal StoreStock { get; set; }
        public decimal LastFi { get; set; }
        public string PicThumb { get; set; }
        public string UnitName { get; set; }
    }
    /// <summary>
    /// Extends the detailed price statistics; LastFi and LastPriceCustomer are detail objects, not
    /// created with the instance.
    /// </summary>
    public class ProductShopDetail2Model : PriceStat2Model
    {
        public decimal StoreStock { get; set; }
        public LastPriceDetailModel LastFi { get; set; }
        public LastPriceDetailModel LastPriceCustomer { get; set; }
        public string PicThumb { get; set; }
        public string UnitName { get; set; }
        public long UnitCode { get; set; }
    }


    /// <summary>
    /// Stock of one product in one store; ProductCode is a string here although other classes in
    /// this file use long for it.
    /// </summary>
    public class ProductStockGrpStore
    {
        public string ProductCode { get; set; }
        public string ProductId { get; set; }
        public long? CodePart { get; set; }
        public string UnitName { get; set; }
        public long UnitCode { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// PreInvoiceAmount is kept next to Amount as a separate figure; nothing here subtracts or
        /// combines them.
        /// </summary>
        public decimal PreInvoiceAmount { get; set; }
        public string StoreName { get; set; }
        public long StoreCode { get; set; }

        public long __RowNo_ { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// Stock line per store; Code_Kala is an int, so product codes above the int range cannot be
    /// held here.
    /// </summary>
    public class StockModel
    {
        public decimal Count { get; set; }
        public string AnbarName { get; set; }
        public long AnbarCode { get; set; }
        public string UnitName { get; set; }
        public string Shenaseh { get; set; }
        public int Code_Kala { get; set; }
        public long? CodePart { get; set; }

        public long __RowNo_ { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// Product row with stock, seven numbered price slots from Price0 to Price6 and the last
    /// incoming price; Stock is a whole number while StockAll is decimal.
    /// </summary>
    public class ProductWithStockModel
    {
        public long ProductCode { get; set; }

        public long? PropertyCode { get; set; }
        public string ProductId { get; set; }
        public string TechnicalCode { get; set; }
        public string Name { get; set; }
        public string GroupName { get; set; }
        public long Stock { get; set; }
        public decimal StockAll { get; set; }
        public string Description { get; set; }
        public long MainUnitCode { get; set; }
        public decimal Price0 { get; set; }
        public decimal Price1 { get; set; }
        public decimal Price2 { get; set; }
        public decimal Price3 { get; set; }
        public decimal Price4 { get; set; }
        public decimal Price5 { get; set; }
        public decimal Price6 { get; set; }
        public decimal LastPriceIn { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// Document reference with product codes and product-store lines; neither list is created with
    /// the instance, so both are null until assigned.
    /// </summary>
    public class InvoiceProduct
    {
        public long DocumentSerial { get; set; }
        public long DocumentCode { get; set; }
        public List<long> ProductCodes { get; set; }
        public long StoreCode { get; set; }
        public List<InvoiceProductLine> Lines { get; set; }
    }
    public class InvoiceProductLine
    {
        public long ProductCode { get; set; }
        public long StoreCode { get; set; }
    }

    /// <summary>
    /// Summary of one point-of-sale session: start and finish as strings, opening balance, totals
    /// and counts per payment kind, expected and counted amounts, and document codes.
    /// </summary>
    public class PosOpenClose
    {
        public long Code { get; set; }
        public string StartDate { get; set; }
        public string StartDatePersian { get; set; }
        public string TimeStartDate { get; set; }
        public string FinishDate { get; set; }
        public string FinishDatePersian { get; set; }
        public string TimeFinishDate { get; set; }
        public decimal StartBalance { get; set; }
        public bool IsClosed { get; set; }
        public string UserName { get; set; }
        public decimal SumDebit { get; set; }
        public decimal NaghdFrosh { get; set; }
        public decimal ChequFrosh { get; set; }
        public decimal VarizFrosh { get; set; }
        public decimal BedBs { get; set; }
        public int CountNaghdFrosh { get; set; }
        public int CountVarizFrosh { get; set; }
        public int CountChequFrosh { get; set; }
        public int BedBsCount { get; set; }
        public string NameState { get; set; }
        public string NameAnbar { get; set; }
        public decimal MoredeEntezar { get; set; }
        public decimal ShomareshShode { get; set; }
        public decimal Ekhtelaf { get; set; }
        /// <summary>
        /// allPaymentList is a single string, not a collection, so any list it stands for has to be
        /// parsed by the code that reads it.
        /// </summary>
        public string allPaymentList { get; set; }
        public decimal MablaghIn { get; set; }
        public decimal MablaghOut { get; set; }
        public string Description { get; set; }
        public int CountRetFrosh { get; set; }
        public int CountFrosh { get; set; }
        /// <summary>
        /// SumRetFrosh is an int while SumFrosh is decimal, so the two sums cannot be combined
        /// without a conversion.
        /// </summary>
        public int SumRetFrosh { get; set; }
        public decimal SumFrosh { get; set; }
        public decimal Naghd_Inclose { get; set; }
        public string NameSandogh { get; set; }
        public bool CanReturn { get; set; }
        public long? AccDocumentCode { get; set; }
        public long? RetAccDocumentCode { get; set; }
        public long __RC { get; set; }
    }    
    /// <summary>
    /// Wraps a PosOpenClose together with its own code, dates, store and document codes;
    /// StartBalance is a string here but a decimal in PosOpenClose.
    /// </summary>
    public class PosOpenCloseInfo
    {
        public PosOpenClose PosOpenClose { get; set; }
        public long? Code { get; set; }
        public string StartDate { get; set; }
        public string StartDateLocal { get; set; }
        public string FinishDate { get; set; }
        public string StartBalance { get; set; }
        public string CodeSaleCenter { get; set; }
        public long CodeAnbar { get; set; }
        public string StoreName { get; set; }
        public long CodeSanadSale { get; set; }
        public long CodeSanadSaleRet { get; set; }
    }

    /// <summary>
    /// One payment line with its kind given both as a name and as an int code, amounts as decimals
    /// and the registration date as nullable DateTime plus a local string.
    /// </summary>
    public class MyPayment
    {
        public long Code { get; set; }
        public long CodeSanad { get; set; }
        public string NoePardakht { get; set; }
        public int CodeNoeePardakht { get; set; }
        public string NameBank { get; set; }
        public string CodeBank { get; set; }
        public string CodeV_Bank { get; set; }
        public string NameTarafH { get; set; }
        public string CodePeigiri { get; set; }
        public decimal Mablagh { get; set; }
        public string DatePeigiri { get; set; }
        public decimal StartBalance { get; set; }
        public int MoadelBa { get; set; }
        public DateTime? RegDateM { get; set; }
        public string RegDateLocal { get; set; }
        public decimal FactorAmount { get; set; }
        public decimal DebitAmount { get; set; }
    }

    /// <summary>
    /// Display form of a local product group; unlike LocalProductGroupModel it holds product
    /// objects, and the list is not created with the instance.
    /// </summary>
    public class LocalProductGroupViewModel
    {
        public int Priority { get; set; }
        public string GroupName { get; set; }
        public string UserCode { get; set; }
        public List<LocalProductModel> Products { get; set; }
    }
    /// <summary>
    /// Minimal product entry with code, name and Id for group display.
    /// </summary>
    public class LocalProductModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string Id { get; set; }
    }
}
