/*
 * Plain data classes with no logic of their own: they carry sale and shop documents, their line
 * articles, payments, price calculations, tax-report data, serial-number lookups and list rows.
 * The only member that is not an auto-property is Mablagh in ShopSettleModel, which uses a hidden
 * backing field. Several ShopSettleModel identifiers start at -1, so an unset value is not
 * confused with 0. None of the List properties has an initializer, so each stays null until a
 * caller assigns it. Several row classes also carry __RowNo_ and __RC next to their business
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// One payment line of a shop settlement. Code, CodeSanad, SalMali, CodePayment and CodeBankPos
    /// start at -1 instead of 0, so a reader can tell "never set" from a real value of 0.
    /// CustomerCode and TrsOperationType have no initializer and start at 0. Tracking and
    /// registration dates are nullable, so null means no date was given.
    /// </summary>
    public class ShopSettleModel
    {
        public long Code { get; set; } = -1;
        /// <summary>
        /// Hides the backing field from the debugger, so only the Mablagh property shows in watch
        /// windows and the value does not appear twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal mablagh = default(decimal);
        /// <summary>
        /// Reads and writes the private field directly, with no checks, so negative or zero amounts
        /// are stored as given.
        /// </summary>
        public decimal Mablagh { get => mablagh; set => mablagh = value; }
        public long CodeSanad { get; set; } = -1;
        public long SalMali { get; set; } = -1;
        public int CodePayment { get; set; } = -1;
        public string ChequeBankName { get; set; }
        public long CodeBankPos { get; set; } = -1;
        public string TrackingCode { get; set; }
        /// <summary>
        /// Holds the date as text. TrackingDateEn below holds the same kind of value as a nullable
        /// DateTime. The two are not linked, so setting one does not update the other.
        /// </summary>
        public string TrackingDate { get; set; }
        public DateTime? TrackingDateEn { get; set; }
        public string Summery { get; set; }
        public string PaymentName { get; set; }
        public DateTime? RegdateM { get; set; }
        public string BankName { get; set; }
        public long CustomerCode { get; set; }
        public int TrsOperationType { get; set; }
    }

    /// <summary>
    /// The save outcome returned to the caller: identifiers of the stored factor, a message, a
    /// print flag, three amounts and a report id. Every member is a plain auto-property, so amounts
    /// and flags hold exactly what the producer assigned.
    /// </summary>
    public class ShopSaveResult
    {
        /// <summary>
        /// شماره داخلی فاکتور (سریال سیستمی)
        /// </summary>
        public long Code { get; set; }

        /// <summary>
        /// شماره فاکتور قابل مشاهده برای کاربر
        /// </summary>
        public long FactorNumber { get; set; }

        /// <summary>
        /// سال مالی جاری سیستم
        /// </summary>
        public long CurrentYear { get; set; }
        /// <summary>
        /// پیغام عملیات
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// آیا باید پس از ذخیره فاکتور چاپ شود
        /// </summary>
        public bool PrintAfterSave { get; set; }
        /// <summary>
        /// مبلغ فاکتور
        /// </summary>
        public decimal FactorPrice { get; set; }
        /// <summary>
        /// مبلغ پرداخت شده
        /// </summary>
        public decimal PaidPrice { get; set; }
        /// <summary>
        /// مجموع مبالغ خالص
        /// </summary>
        public decimal SumNetPrice { get; set; }
        /// <summary>
        /// شماره گزارش پیش فرض صدور فاکتور گروه کاربری
        /// </summary>
        public string DefaultReportId { get; set; }
    }

    /// <summary>
    /// One line article of a sale document. Every value-type member is nullable, so a missing value
    /// (null) stays distinct from an explicit zero discount, tax or amount. Amount and
    /// AmountInMainUnit are stored side by side, and nothing here converts one into the other.
    /// </summary>
    public class SaleDocumentArticleModel
    {
        public long? Index { get; set; }
        public long? Code { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Toll { get; set; }
        public long? ProductCode { get; set; }
        public string ProductId { get; set; }
        public long? UnitCode { get; set; }
        public string UnitName { get; set; }
        public decimal? Discount { get; set; }
        public decimal? SumPrice { get; set; }
        public decimal? Amount { get; set; }
        /// <summary>
        /// Set on its own, apart from Amount; when units differ, the producer must fill both so
        /// that they agree.
        /// </summary>
        public decimal? AmountInMainUnit { get; set; }
        public string ProductSerialNumber { get; set; }
        public string Summery { get; set; }
        public string TrackingCode { get; set; }
        public string TrackingDate { get; set; }
        public long? ArticleBaseCode { get; set; }
        public string ExpireDate { get; set; }
        public long? PropertyCode { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Volume { get; set; }
    }

    /// <summary>
    /// Identifies a product chosen for an article. UnitCode and ProductCode are non-nullable and
    /// default to 0. PropertyCode stays nullable, so "no property" is null rather than 0.
    /// </summary>
    public class SaleArticleProduct
    {
        public string ProductId { get; set; }
        public long UnitCode { get; set; }
        public string ProductName { get; set; }
        public string ProductSerialNumber { get; set; }
        public long ProductCode { get; set; }
        public long? PropertyCode { get; set; }
    }

    /// <summary>
    /// The three inputs per article for a price calculation. Nothing here multiplies Amount by
    /// Price; the result fields live in the derived view model.
    /// </summary>
    public class CalculateFactorPriceModel
    {
        public long ArticleCode { get; set; }
        public decimal Amount { get; set; }
        public decimal Price { get; set; }
    }

    /// <summary>
    /// Inherits ArticleCode, Amount and Price, so one object carries both the inputs and the
    /// computed SumPrice, Tax, Toll, Discount and NetPrice. NetPrice is only stored, never derived
    /// from the other fields here, so it matches them only if the producer set it that way.
    /// </summary>
    public class CalculateFactorPriceViewModel : CalculateFactorPriceModel
    {
        public decimal SumPrice { get; set; }
        public decimal Tax { get; set; }
        public decimal Toll { get; set; }
        public decimal Discount { get; set; }
        public decimal NetPrice { get; set; }
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public string UnitName { get; set; }
    }

    /// <summary>
    /// Header fields of a sale document in short form. The date is kept as a nullable DateTime and
    /// as local text, and the two are not synced. CustomerCode is non-nullable, but Customer2Code,
    /// MarketerCode and ShoppingCenterCode are nullable, so only those three can be absent.
    /// </summary>
    public class SaleDocumentLite
    {
        public DateTime? FactorDate { get; set; }
        public string FactorDateLocal { get; set; }
        public long FactorNo { get; set; }
        public long FactorSerial { get; set; }
        public long SaleSystemCode { get; set; }
        public long SaleSystemParentCode { get; set; }
        public string FactorTime { get; set; }
        public long DocumentTypeParentCode { get; set; }
        public long FactorTypeCode { get; set; }
        public string CustomerName { get; set; }
        public long CustomerCode { get; set; }
        public decimal TotalPrice { get; set; }
        /// <summary>
        /// How many decimal places amounts in this document's currency use. It travels with
        /// CurrencyCode and CurrencyRate for formatting or conversion elsewhere.
        /// </summary>
        public int DecimalCount { get; set; }
        public int CurrencyCode { get; set; }
        public decimal CurrencyRate { get; set; }
        public bool NumberingSave { get; set; }
        public long CodeAtf { get; set; }
        public long FiscalYear { get; set; }
        public string Customer2Name { get; set; }
        public long? Customer2Code { get; set; }
        public string ProductDeliveryAddress { get; set; }
        public long? MarketerCode { get; set; }
        public long? ShoppingCenterCode { get; set; }
        public string Summary { get; set; }
    }

    /// <summary>
    /// Factor-level data for a tax document. Most fields are strings, so codes keep leading zeros
    /// as given. CashAmount is a long and holds only whole amounts.
    /// </summary>
    public class TaxDocumentFactorModel
    {
        public long IdFactor { get; set; }
        public string DateFactor { get; set; }
        public string PersonType { get; set; }
        public string TaxIdRef { get; set; }
        public string EconomicCode { get; set; }
        public string BranchCode { get; set; }
        public string BranchCodeCs { get; set; }
        public string CustomLicenseNo { get; set; }
        public string PostalCode { get; set; }
        public string CustomCode { get; set; }
        public string SellerUniqueNo { get; set; }
        public string PayType { get; set; }
        public long CashAmount { get; set; }
        public string TaxReferenceNumber { get; set; }
        public string TaxId { get; set; }
    }

    /// <summary>
    /// One payment record for a tax factor, linked by IdFactor. PayAmount is a nullable long, so a
    /// payment can be sent without an amount, and any amount is whole.
    /// </summary>
    public class TaxPayFactorModel
    {
        public long IdFactor { get; set; }
        public string PaySwitchNo { get; set; }
        public string SalePosNo { get; set; }
        public string TerminalNo { get; set; }
        public string PayType { get; set; }
        public string TrackNo { get; set; }
        public string PayerCardNo { get; set; }
        public string NatCode { get; set; }
        public string PayDate { get; set; }
        public long? PayAmount { get; set; }
    }

    /// <summary>
    /// One detail row of a tax document, linked by IdFactor. Price and CreditAmount are longs,
    /// while CashAmount, DiscountAmount, TaxRate and the currency fields are strings, so callers
    /// format those values before assigning them.
    /// </summary>
    public class TaxDocumentDetailModel
    {
        public long IdFactor { get; set; }
        public string PartTaxId { get; set; }
        public string PartDesc { get; set; }
        /// <summary>
        /// A float, so a quantity keeps only about seven significant digits.
        /// </summary>
        public float Qty { get; set; }
        public string UnitName { get; set; }
        public long Price { get; set; }
        public string CurrencyQty { get; set; }
        public string CurrencyType { get; set; }
        public string CurrencyRate { get; set; }
        public string DiscountAmount { get; set; }
        public string TaxRate { get; set; }
        public string CashAmount { get; set; }
        public long CreditAmount { get; set; }
    }

    /// <summary>
    /// The full header row of a sale or related document as read for display and lists. Nullable
    /// sums and totals let a document with no matching details report null instead of zero.
    /// Customer2Code and MarketerCode are non-nullable here (0 when absent), while SaleDocumentLite
    /// keeps them nullable.
    /// </summary>
    public class SaleDocumentDetailModel
    {
        public long FactorSerial { get; set; }
        public long FactorNumber { get; set; }
        public string FactorDatePersian { get; set; }
        public DateTime? FactorDate { get; set; }
        public string FactorTime { get; set; }
        public int Year { get; set; }
        public long CurrencyCode { get; set; }
        public decimal CurrencyRate { get; set; }
        public string CurrencyName { get; set; }
        public int CurrencyDecimalCount { get; set; }
        public bool IsBaseCurrency { get; set; }
        public long AccDocumentCode { get; set; }
        public long StoreCode { get; set; }
        public string StoreName { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// A count of detail rows. The Sum* fields that follow are totals over those rows.
        /// </summary>
        public int CountDetail { get; set; }
        public decimal? SumTaxDetail { get; set; }
        public decimal? SumTollDetail { get; set; }
        public decimal? SumValueAdded { get; set; }
        public decimal? SumDiscountDetail { get; set; }
        public decimal? SumPriceIn { get; set; }
        public decimal? SumPriceOut { get; set; }
        public decimal? SumPriceInOut { get; set; }
        public decimal? TotalPrice { get; set; }
        public decimal? TotalPriceIn { get; set; }
        public decimal? TotalPriceOut { get; set; }
        public long? SaleSystemCode { get; set; }
        public string SaleSystemName { get; set; }
        public long? SaleSystemParentCode { get; set; }
        public string SaleSystemParentName { get; set; }
        public string CustomerName { get; set; }
        public long CustomerCode { get; set; }
        public string CustomerTypeName { get; set; }
        public string CustomerDesc { get; set; }
        public string CustomerMobile { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerNationalCode { get; set; }
        public string CustomerGroupName { get; set; }
        public string CustomerNameWithDesc { get; set; }
        public long Customer2Code { get; set; }
        public string Customer2Name { get; set; }
        public long CustomerMoainCode { get; set; }
        public long CustomerTafsilCode { get; set; }
        public long MarketerCode { get; set; }
        public string MarketerName { get; set; }
        public long? PosSystemCode { get; set; }
        public bool IsCertain { get; set; }
        public long? ShoppingCenterCode { get; set; }
        public string ShoppingCenterName { get; set; }
        public string Summery { get; set; }
        public string ProductDeliveryAddress { get; set; }
        public string FactorDeliveryAddress { get; set; }
        public string FactorRegDate { get; set; }
        public string FactorRegDateLocal { get; set; }
        public string FactorEditDate { get; set; }
        public string FactorEditDateLocal { get; set; }
        public string FactorEditTime { get; set; }
        public long BranchCode { get; set; }
        public bool IsShop { get; set; }
        public string DocumentTypeName { get; set; }
        public bool IsSaleDocument { get; set; }
        public bool IsEffectInventory { get; set; }
        public bool CanSubmitDocument { get; set; }
        public long StateInOut { get; set; }
        public string DocumentTypeSummery { get; set; }
        public bool BaseRequire { get; set; }
        public int CountNoRial { get; set; }
        public string TaxSerialNumber { get; set; }
        public string ReferencedTaxSerialNumber { get; set; }
        /// <summary>
        /// Row position in a result set, an int here. AllProductModel declares the same name as
        /// long.
        /// </summary>
        public int __RowNo_ { get; set; }
        public long __RC { get; set; }
        public decimal? GhT_In { get; set; }
        public decimal? GhT_Out { get; set; }
        public decimal? FixedPrice { get; set; }
        public int FactorState { get; set; }
        public string UserNameInsertDocument { get; set; }
        public long? CodeUserInsert { get; set; }
        public long FactorTypeParentCode { get; set; }
        public string StateName { get; set; }
        public string ConfirmStateName { get; set; }
        /// <summary>
        /// The lower-case name is used exactly as declared; any code that binds by name must match
        /// it.
        /// </summary>
        public bool isConfirm { get; set; }
        public long? BaseDocumentCode { get; set; }
        public string CustomerComment { get; set; }
        public string EtcTel { get; set; }
        public string ActionState { get; set; }
        public string TaxReferenceNumber { get; set; }
        public string TmpTaxId { get; set; }
        public long? BaseFiscalYear { get; set; }
        public bool IsCanceled { get; set; }
        public string ToStoreName { get; set; }
        public long? ToStoreCode { get; set; }
        public long? ReferenceCode { get; set; }
        public string SettlementTypeName { get; set; }
        public short? SaleModelCode { get; set; }
        public string SaleModelName { get; set; }
    }

    /// <summary>
    /// A narrower document row with the same names and types as the matching members of
    /// SaleDocumentDetailModel, so the same source columns can fill either class.
    /// </summary>
    public class PurchaseSalesAccountingModel
    {
        public long FactorSerial { get; set; }
        public long FactorNumber { get; set; }
        public string DocumentTypeName { get; set; }
        public string SaleSystemName { get; set; }
        public string SaleModelName { get; set; }
        public long AccDocumentCode { get; set; }
        public string CustomerName { get; set; }
        public string ShoppingCenterName { get; set; }
        public DateTime? FactorDate { get; set; }
        public string FactorDatePersian { get; set; }
        public string FactorTime { get; set; }
        public decimal? TotalPrice { get; set; }
        public decimal? SumDiscountDetail { get; set; }
        public string UserNameInsertDocument { get; set; }
        public string Summery { get; set; }
        public int Year { get; set; }
        public string FactorRegDate { get; set; }
        public string FactorRegDateLocal { get; set; }
        public int __RowNo_ { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// A per-user summary row. It uses different names (Serial, Number, DateLocal) from the detail
    /// models, and its amounts are non-nullable decimals that default to 0. Only AccDocumentNumber
    /// can be null.
    /// </summary>
    public class ShopUserSummaryModel
    {
        public long Serial { get; set; }
        public long Number { get; set; }
        public string DocumentTypeName { get; set; }
        public string SaleSystemName { get; set; }
        public string SaleModelName { get; set; }
        public long? AccDocumentNumber { get; set; }
        public string CorrespondentTitle { get; set; }
        public string DateLocal { get; set; }
        public string RegDateLocal { get; set; }
        public decimal SumNetPrice { get; set; }
        public decimal SumDiscount { get; set; }
        public string IssuerUserName { get; set; }
        public string Summary { get; set; }
        public int __RowNo_ { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// Pairs a serial with its Year, declared as a long here even though SaleDocumentDetailModel
    /// uses an int Year.
    /// </summary>
    public class FactorSerialModel
    { 
        public long FactorSerial { get; set; }
        public long Year { get; set; }
    }

    /// <summary>
    /// Groups serial-number strings under one store. Serials is null until assigned, and nothing
    /// removes duplicates.
    /// </summary>
    public class CustomerSerialsModel
    {
        public long StoreCode { get; set; }
        public string StoreName { get; set; }
        public List<string> Serials { get; set; }
    }

    /// <summary>
    /// One product serial number with the factors in which it appears. FactorList is null until
    /// assigned.
    /// </summary>
    public class FactorBySerialModel
    {
        public string ProductSerialNumber { get; set; }
        public List<FactorLiteModel> FactorList { get; set; }
    }

    /// <summary>
    /// A compact factor row as listed under a serial. Each entry repeats the store and product
    /// fields, so one serial seen in several stores gives several rows.
    /// </summary>
    public class FactorLiteModel
    {
        public long FactorSerial { get; set; }
        public long FactorNumber { get; set; }
        public long FactorTypeCode { get; set; }
        public string FactorTypeName { get; set; }
        public long CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public DateTime? FactorDate { get; set; }
        public string FactorDateLocal { get; set; }
        public long StoreCode { get; set; }
        public string StoreName { get; set; }
        public string ProductName { get; set; }
        public string ProductId { get; set; }
    }

    /// <summary>
    /// Holds the ProductInventoryModel entries for one store code. Inventory is null until
    /// assigned.
    /// </summary>
    public class ProductStoreSerialsInventoryModel
    {
        public long StoreCode { get; set; }
        public List<ProductInventoryModel> Inventory { get; set; }
    }


    /// <summary>
    /// A product row with its Stock list (null until assigned). BuyPrice and Price are strings, not
    /// decimals, so any arithmetic needs parsing first, and empty text cannot be parsed as a
    /// number.
    /// </summary>
    public class AllProductModel
    {
        public List<StockModel> Stock { get; set; }
        public long Code { get; set; }
        public long ParentCode { get; set; }
        public string Name { get; set; }
        public string L_Name { get; set; }
        public long Code_grp { get; set; }
        public long Unit { get; set; }
        public string Made { get; set; }
        public string Model { get; set; }
        public string Gafaseh { get; set; }
        /// <summary>
        /// Sefaresh_Sagf, Sefaresh_Min and Sefaresh_Max are ints, and nothing here checks that the
        /// minimum is no greater than the maximum.
        /// </summary>
        public int Sefaresh_Sagf { get; set; }
        public int Sefaresh_Min { get; set; }
        public int Sefaresh_Max { get; set; }
        public string Tozihat { get; set; }
        public string Name_Basteh { get; set; }
        public bool CanSale { get; set; }
        public string Shenaseh { get; set; }
        public string BuyPrice { get; set; }
        public bool IsServices { get; set; }
        public string NameUnit { get; set; }
        public string NameGrp { get; set; }
        public string Price { get; set; }
        public string BarCodeNo { get; set; }
        public string PicThumb { get; set; }
        public long __RowNo_ { get; set; }
        public long __RC { get; set; }
    }

    /// <summary>
    /// One settlement transaction of a factor, keyed by Factor_No and Factor_Salmali. Mablagh and
    /// Currency are decimals, while Date_Paygri and Date_PaygriM are both strings kept separately,
    /// with no conversion between them.
    /// </summary>
    public class SettlementModel
    {
        public long Factor_No { get; set; }
        public long Factor_Salmali { get; set; }
        public long Trs_Type { get; set; }
        public string TypeDesc { get; set; }
        public long CodeSandog { get; set; }
        public long CodeBank { get; set; }
        public string SandoghName { get; set; }
        public string BankName { get; set; }
        public decimal Mablagh { get; set; }
        public string Code_Paygri { get; set; }
        public string Date_Paygri { get; set; }
        public string Date_PaygriM { get; set; }
        public string Sumery { get; set; }
        public string TelCheck { get; set; }
        public string ChkTozihat { get; set; }
        public long CodeRiz { get; set; }
        public long CodeSanads { get; set; }
        public string ChkBank { get; set; }
        public long codelinkRiz { get; set; }
        public long CodeAtfSanad { get; set; }
        public long CODERIZKHARJCHEK { get; set; }
        public long CodeNoeAmaliyat { get; set; }
        public long Code_Dastachak { get; set; }
        public long CodeTh { get; set; }
        public long CodeHazinehDaramad { get; set; }
        public long CodeMoain { get; set; }
        public long Tf4 { get; set; }
        public long MHazineh { get; set; }
        public long Project { get; set; }
        public decimal Currency { get; set; }
    }

    /// <summary>
    /// Wraps a list of factor serials in one property. The list is null until assigned.
    /// </summary>
    public class FactorSerialListParamModel
    {
        public List<long> FactorSerials { get; set; }
    }
    /// <summary>
    /// Wraps entries that each pair one factor serial with a sale flag. The list is null until
    /// assigned.
    /// </summary>
    public class FactorSerialListWithSaleTypeParamModel
    {
        public List<FactorSerialWithSaleType> FactorSerialsWithSaleTypeData { get; set; }
    }
    /// <summary>
    /// One serial and whether it is a sale document. Despite its plural name, FactorSerials holds a
    /// single long.
    /// </summary>
    public class FactorSerialWithSaleType
    {
        public long FactorSerials { get; set; }
        public bool IsSaleDocument { get; set; }
    }

    /// <summary>
    /// Carries exactly one factor serial. It defaults to 0 when the caller does not set it.
    /// </summary>
    public class FactorSerialParamModel
    {
        public long FactorSerial { get; set; }
    }
}
