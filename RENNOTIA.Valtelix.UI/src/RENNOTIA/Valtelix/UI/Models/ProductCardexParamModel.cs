/*
 * Shapes the data for a product turnover report and for product price lookups.
 * ProductCardexParamModel carries the filters. Each ProductTurnoverModel is one store movement
 * row, and its PrintAttribute annotations tie most properties to a column of the ListRizAnbar
 * print report. ProductTurnoverRemainedModel is the same row plus three decimals.
 * ProductPricesParamModel holds price lookup criteria, and ProductPriceModel holds one product's
 * prices, units and tax values along with its discount, barcode, second-unit and serial lists.
 * None of these types computes or validates anything, so every value stays exactly as it is
 * assigned.
 */
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.UI.Utils;

namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// The product is picked by its string ProductId, not by a numeric code. StoreCode, UnitCode
    /// and the two years are nullable, so each can be left null instead of defaulting to 0.
    /// </summary>
    public class ProductCardexParamModel
    {
        public string ProductId { get; set; }
        public long? StoreCode { get; set; }
        public long? UnitCode { get; set; }
        /// <summary>
        /// The dates are plain strings, so this model checks no format. Nothing requires FromDate
        /// to precede ToDate or FromYear to be at most ToYear, so a request with FromYear 5 and
        /// ToYear 3 binds without error.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long? FromYear { get; set; }
        public long? ToYear { get; set; }
    }

    /// <summary>
    /// Each PrintAttribute holds a JSON array of objects with ReportName and ColumnName, and here
    /// every one names the ListRizAnbar report; because it is an array, one property could list
    /// columns of several reports. FactorDate and FactorDateLocal both name the DateSanadF column.
    /// ShoppingCenterName, Customer2Name, Price and the three members at the end carry no attribute
    /// and so have no column in that report, while ShoppingCenterCode and Customer2Code do.
    /// </summary>
    public class ProductTurnoverModel
    {
        /// <summary>
        /// کد سند حسابداری
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"CodeHsSanad\"}]")]
        public long? AccDocumnetCode { get; set; }
        /// <summary>
        /// کد ردیف 
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"RZ_Code\"}]")]
        public long ArticleCode { get; set; }
        /// <summary>
        /// شرح
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"Rz_Tozihat\"}]")]
        public string Summery { get; set; }
        /// <summary>
        /// کد سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_Code\"}]")]
        public long FactorSerial { get; set; }
        /// <summary>
        /// شماره سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_CodeUser\"}]")]
        public long FactorNumber { get; set; }
        /// <summary>
        /// تاریخ سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"DateSanadF\"}]")]
        public DateTime? FactorDate { get; set; }
        /// <summary>
        /// تاریخ سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"DateSanadF\"}]")]
        public string FactorDateLocal { get; set; }
        /// <summary>
        /// زمان سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_InsertTime\"}]")]
        public string FactorTime { get; set; }
        /// <summary>
        /// کد دوره مالی
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_SalMali\"}]")]
        public long Year { get; set; }
        /// <summary>
        /// قطعیت سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_Gatee\"}]")]
        public bool IsCertain { get; set; }
        /// <summary>
        /// تایید سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_IsSanadUpdated\"}]")]
        public bool IsConfirm { get; set; }
        /// <summary>
        /// نام واحد
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"UN_Name\"}]")]
        public string UnitName { get; set; }
        /// <summary>
        /// کد واحد
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"RZ_Code_Unit\"}]")]
        public long UnitCode { get; set; }
        /// <summary>
        /// تعداد ارقام اعشار واحد
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"Un_DecimalCount\"}]")]
        public int UnitDecimalCount { get; set; }
        /// <summary>
        /// نام کالا
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"KA_Name\"}]")]
        public string ProductName { get; set; }
        /// <summary>
        /// شناسه کالا
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"KA_Shenaseh\"}]")]
        public string ProductId { get; set; }
        /// <summary>
        /// کد کالا
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"RZ_Code_kala\"}]")]
        public long ProductCode { get; set; }
        /// <summary>
        /// کد پارت
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"Rz_CodePartProperty\"}]")]
        public long? PartCode { get; set; }
        /// <summary>
        /// کد گروه کالا
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"KA_Code_grp\"}]")]
        public long ProductGroupCode { get; set; }
        /// <summary>
        /// نام گروه کالا
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"GR_Name\"}]")]
        public string ProductGroupName { get; set; }
        /// <summary>
        /// نام انبار
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"AN_Name\"}]")]
        public string StoreName { get; set; }
        /// <summary>
        /// کد انبار
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"Rz_Code_Anbar\"}]")]
        public long StoreCode { get; set; }
        /// <summary>
        /// نام سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FT_Name\"}]")]
        public string DocumentTypeName { get; set; }
        /// <summary>
        /// نوع سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_State\"}]")]
        public long DocumentTypeCode { get; set; }
        /// <summary>
        /// تاثیر در موجودی انبار
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FT_StateMojodi\"}]")]
        public bool IsEffectInventory { get; set; }
        /// <summary>
        /// خروج یا ورود
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FT_NoeeGardesh\"}]")]
        public StateInOut StateInOut { get; set; }
        /// <summary>
        /// کد سرفصل پدر سند
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FT_CodeMoadel\"}]")]
        public long DocumentTypeParentCode { get; set; }
        /// <summary>
        /// کد مرکز خرید
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"Fc_Code_SL_Centers\"}]")]
        public long? ShoppingCenterCode { get; set; }
        /// <summary>
        /// نام مرکز خرید
        /// </summary>
        public string ShoppingCenterName { get; set; }
        /// <summary>
        /// کد پیگیری
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"RZ_Active_No\"}]")]
        public string TrackingCode { get; set; }
        /// <summary>
        /// تاریخ پیگیری
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"RZ_Active_Date\"}]")]
        public string TrackingDate { get; set; }
        /// <summary>
        /// کد ارز
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"Rz_CodeArz\"}]")]
        public long CurrencyCode { get; set; }
        /// <summary>
        /// نام طرف حساب
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"TH_FullNameFamil\"}]")]
        public string CustomerName { get; set; }
        /// <summary>
        /// کد طرف حساب
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_Code_Tarafh\"}]")]
        public long CustomerCode { get; set; }
        /// <summary>
        /// کد طرف حساب دوم
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_Code_Tarafh2\"}]")]
        public long? Customer2Code { get; set; }
        /// <summary>
        /// نام طرف حساب دوم
        /// </summary>
        public string Customer2Name { get; set; }
        /// <summary>
        /// مبلغ ورود به انبار
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"MbIn\"}]")]
        public decimal PriceIn { get; set; }
        /// <summary>
        /// مبلغ خروج از انبار
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"MbOut\"}]")]
        public decimal PriceOut { get; set; }
        /// <summary>
        /// مبلغ
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// تعداد ورود به انبار
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"QtyIn\"}]")]
        public decimal AmountIn { get; set; }
        /// <summary>
        /// تعداد خروج از انبار
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"QtyOut\"}]")]
        public decimal AmountOut { get; set; }
        /// <summary>
        /// تعداد
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"RZ_Qty\"}]")]
        public decimal Amount { get; set; }
        /// <summary>
        /// کد بازاریاب
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"FC_BazarYab\"}]")]
        public long? MarketerCode { get; set; }
        /// <summary>
        /// نام بازاریاب
        /// </summary>
        [PrintAttribute("[{\"ReportName\":\"ListRizAnbar\",\"ColumnName\":\"Fc_NameBazaryab\"}]")]
        public string MarketerName { get; set; }
        /// <summary>
        /// __RowNo_ and __RC carry no PrintAttribute. The same names recur on the other list models
        /// in these files: __RC is a long here, in StoreModel, DiscountListViewModel and
        /// ValueAddedViewModel, but an int in ReportRialiBrowsing and the hybrid browsing models,
        /// so copying it from a long one to an int one needs an explicit cast.
        /// </summary>
        public int __RowNo_ { get; set; }
        public long __RC { get; set; }
        /// <summary>
        /// Unlike UnitDecimalCount, this count has no PrintAttribute and so reaches no ListRizAnbar
        /// column.
        /// </summary>
        public int CurrencyDecimalCount { get; set; }
    }
    /// <summary>
    /// Inherits every ProductTurnoverModel property together with its PrintAttribute annotation, so
    /// reflection over this type finds the same ListRizAnbar mappings as on its base.
    /// </summary>
    public class ProductTurnoverRemainedModel : ProductTurnoverModel
    {
        /// <summary>
        /// The three added decimals start at 0 and carry no PrintAttribute. Nothing here derives
        /// them from AmountIn, AmountOut or Amount, so they hold only what is assigned.
        /// </summary>
        public decimal TurnoverIn { get; set; }
        public decimal TurnoverOut { get; set; }
        public decimal Remained { get; set; }
    }

    /// <summary>
    /// CanSale is a nullable bool with three states: null, true and false. IsShopMode is a plain
    /// bool that defaults to false when omitted. Date, Sort and Filter are raw strings that the
    /// model neither parses nor checks.
    /// </summary>
    public class ProductPricesParamModel
    {
        public long? StoreCode { get; set; }
        public string Search { get; set; }
        /// <summary>
        /// The price list, document type and discount list codes are nullable, so each may be
        /// absent without a 0 standing in for it.
        /// </summary>
        public long? PriceListCode { get; set; }
        public long? DocumentTypeCode { get; set; }
        public long? DiscountListCode { get; set; }
        public string Date { get; set; }
        public bool IsShopMode { get; set; }
        public string Sort { get; set; }
        public bool? CanSale { get; set; }
        public string Filter { get; set; }
    }

    /// <summary>
    /// Scalar price, tax and unit values sit beside four lists. SalePrice and BuyPrice are stored
    /// as given, and the model applies no tax or discount to them.
    /// </summary>
    public class ProductPriceModel
    {
        /// <summary>
        /// Code starts at -1 instead of 0, so new ProductPriceModel().Code is -1 until a product
        /// code is assigned.
        /// </summary>
        public long Code { get; set; } = -1;
        public string Name { get; set; }
        public string Id { get; set; }
        public decimal BuyPrice { get; set; }
        public decimal SalePrice { get; set; }
        public string StateSerial { get; set; }
        public string StateSerialName { get; set; }
        public long? TaxTypeCode { get; set; }
        public string TaxTypeName { get; set; }
        public long UnitCode { get; set; }
        public string UnitName { get; set; }
        /// <summary>
        /// UnitCount and UnitDecimalCount are independent values, and the model does not round
        /// SalePrice or BuyPrice to UnitDecimalCount places.
        /// </summary>
        public long UnitCount { get; set; }
        public int UnitDecimalCount { get; set; }
        public long? CodePart { get; set; }
        public decimal Discount { get; set; }
        /// <summary>
        /// DiscountList, Barcodes, SecondUnits and SerialList have no initializer, so each is null
        /// until assigned and must be checked before it is enumerated.
        /// </summary>
        public List<ProductDiscountModel> DiscountList { get; set; }
        public bool IsWeightBarcode { get; set; }
        public string DiscountName { get; set; }
        /// <summary>
        /// Discount, DiscountName and DiscountType describe a single discount beside DiscountList,
        /// and nothing in the model keeps them in step with that list.
        /// </summary>
        public EnumManager.DiscountType DiscountType { get; set; }
        public List<BarcodeModel> Barcodes { get; set; }
        public List<ProductUnitPriceModel> SecondUnits { get; set; }
        public List<ProductInventoryModel> SerialList { get; set; }
        /// <summary>
        /// Tax and Toll are nullable, so a missing value stays null rather than 0. TaxInPrice is a
        /// separate flag that the model does not apply to SalePrice.
        /// </summary>
        public decimal? Tax { get; set; }
        public decimal? Toll { get; set; }
        public bool TaxInPrice { get; set; }
        public bool CanReturn { get; set; }
        public bool CanSale { get; set; }
        /// <summary>
        /// OrderCountAlarm is a non-nullable decimal here that defaults to 0, but it is nullable in
        /// StoreReportHybridBrowsingModel, so mapping from that model needs a value for null.
        /// </summary>
        public decimal OrderCountAlarm { get; set; }
        public string TechnicalCode { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Volume { get; set; }
        public bool IsServices { get; set; }
    }
}
