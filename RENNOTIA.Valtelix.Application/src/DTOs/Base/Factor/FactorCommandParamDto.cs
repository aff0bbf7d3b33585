using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

/// <summary>
/// پارامتر دستور 
/// </summary>
public class FactorItemParamDto
{
    /// <summary>
    /// شناسه یکتا آیتم فاکتور
    /// </summary>
    public long? Code { get; set; }
    /// <summary>
    /// ردیف کالا در مجموعه داده‌های فاکتور 
    /// </summary>
    public long Index { get; set; }
    /// <summary>
    /// شناسه یکتای واحد سنجش 
    /// </summary>
    public long UnitCode { get; set; }
    /// <summary>
    /// تعداد یا مقدار فروش 
    /// </summary>
    public decimal Qty { get; set; }
    /// <summary>
    /// تعداد یا مقدار فروش بر اساس واحد سنجش اصلی
    /// </summary>
    public decimal? QtyInMainUnit { get; set; }
    /// <summary>
    /// مبلغ فاکتور به ازای واحد سنجش
    /// </summary>
    public decimal SumPrice { get; set; }
    /// <summary>
    /// تخفیف فاکتور به ازای واحد سنجش 
    /// </summary>
    public decimal Discount { get; set; }
    /// <summary>
    /// مالیات بر ارزش افزوده فاکتور به ازای واحد سنجش 
    /// </summary>
    public decimal Tax { get; set; }
    /// <summary>
    /// عوارض  فاکتور به ازای واحد سنجش 
    /// </summary>
    public decimal Toll { get; set; }   
    /// <summary>
    /// سریال شماره کالای فروش 
    /// </summary>
    public string? ProductSerialNumber { get; set; }
    /// <summary>
    /// تاریخ انقضای کالای فروش
    /// </summary>
    public string? ProductExpireDate { get; set; }
    /// <summary>
    /// کد رهگیری کالای فروش
    /// </summary>
    public string? ProductTrackingCode { get; set; }
    /// <summary>
    /// تاریخ رهگیری کالای فروش
    /// </summary>
    public string? ProductTrackingDate { get; set; }
    /// <summary>
    /// شرح قلم فاکتور
    /// </summary>
    public string? Summary { get; set; }
    /// <summary>
    /// شرح قلم فاکتور برای مبادی ذیربط پرداخت مالیات
    /// </summary>
    public string? SummeryRiz01 { get; set; }
    /// <summary>
    /// شناسه یکتای قلم فاکتور مبدا
    /// </summary>
    public long? BaseCode { get; set; }
    /// <summary>
    /// نسبت واحد سنجش به واحد سنجش مرجع
    /// </summary>
    public decimal Ratio { get; set; }
    /// <summary>
    /// شناسه یکتای انبار مبدا
    /// </summary>
    public long? StoreCode { get; set; }
    /// <summary>
    /// DTO کالا
    /// </summary>
    public FactorItemProductParamDto Product { get; set; }
    /// <summary>
    /// اصلاح کننده‌های آیتم فاکتور
    /// </summary>      
    public IEnumerable<FactorItemModifierParamDto> Modifiers { get; set; }
}
/// <summary>
/// Product data carried by each invoice item. Name has no default, so a deserialized payload
/// without it leaves the property null despite its non-nullable type.
/// </summary>
public class FactorItemProductParamDto
{
    /// <summary>
    /// کد کالا
    /// </summary>
    public long Code { get; set; }
    /// <summary>
    /// کد ویژگی کالا
    /// </summary>
    public long? PropertyCode { get; set; }
    /// <summary>
    /// شماره/بارکد کالا
    /// </summary>
    public string? Id { get; set; }
    /// <summary>
    /// آیا کالا خدمات است
    /// </summary>
    public bool IsServices { get; set; }
    /// <summary>
    /// آیا کالا قابل فروش است
    /// </summary>
    public bool CanSale { get; set; }
    /// <summary>
    /// آیا کالا مرجوعی است
    /// </summary>
    public bool CanReturn { get; set; }
    /// <summary>
    /// نام کالا
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// شناسه یکتای واحد شمارش کالا
    /// </summary>
    public long UnitCode { get; set; }
    /// <summary>
    /// وضعیت رهگیری (S|C|P|E|A|N)
    /// helepersDomine =>TrackingStates
    /// </summary>
    public string? TrackingState { get; set; }

}
/// <summary>
/// An adjustment applied to an invoice item. Code is a short, so identifiers beyond the Int16 range
/// cannot be carried here.
/// </summary>
public class FactorItemModifierParamDto
{
    /// <summary>
    /// شناسه یکتای تنظیم کننده
    /// </summary>
    public short Code { get; set; }
    /// <summary>
    /// مبلغ تنظیم کننده
    /// </summary>
    public decimal Price { get; set; }
    /// <summary>
    /// نام تنظیم کننده
    /// </summary>
    public string Name { get; set; }

}
/// <summary>
/// Tracking details for one product in a store. All fields are optional strings, and dates stay in
/// text form rather than as DateTime values.
/// </summary>
public class FactorItemProductTrackingParamDto
{
    /// <summary>
    /// شماره کالا-انبار
    /// </summary>
    public string? Id { get; set; }
    /// <summary>
    /// شماره سریال
    /// </summary>
    public string? SerialNumber { get; set; }
    /// <summary>
    /// تاریخ انقضا
    /// </summary>
    public string? ExpireDate { get; set; }
    /// <summary>
    /// کد رهگیری
    /// </summary>
    public string? TrackingCode { get; set; }
    /// <summary>
    /// تاریخ رهگیری
    /// </summary>
    public string? TrackingDate { get; set; }
}
/// <summary>
/// پارامتر دستور 
/// </summary>
public class FactorParamDto
{
    /// <summary>
    /// شماره سال مالی
    /// </summary>
    public short FiscalYear { get; set; }
    /// <summary>
    /// تاریخ فاکتور
    /// </summary>
    public DateTime Date { get; set; }
    /// <summary>
    /// ساعت فاکتور
    /// </summary>
    public string? Time { get; set; }
    /// <summary>
    /// شماره فاکتور
    /// </summary>
    public long? Number { get; set; }
    /// <summary>
    /// شماره سریال فاکتور
    /// </summary>
    public long? Serial { get; set; }
    /// <summary>
    /// شرح فاکتور
    /// </summary>
    public string? Summary { get; set; }
    /// <summary>
    /// عنوان مخاطب فاکتور
    /// </summary>
    public string? CorrespondentTitle { get; set; }
    /// <summary>
    /// تلفن مخاطب فاکتور
    /// </summary>
    public string? CorrespondentTel { get; set; }
    /// <summary>
    /// انبار مقصد
    /// </summary>
    public long? ToStoreCode { get; set; }
    /// <summary>
    /// شناسه مخاطب دوم فاکتور
    /// </summary>
    public long? Correspondent2Code { get; set; }
    /// <summary>
    /// شناسه عامل فروش
    /// </summary>
    public long? MarketerCode { get; set; }
    /// <summary>
    /// شناسه شعبه
    /// </summary>
    public short? ShoppingCenterCode { get; set; }
    /// <summary>
    /// نرخ ارز فاکتور
    /// </summary>
    public decimal CurrencyRate { get; set; }
    /// <summary>
    /// شناسه یکتای صندوق کالا
    /// </summary>
    public int? PosCashDeskCode { get; set; }
    /// <summary>
    /// آیا ثبت تعدادی است
    /// </summary>
    public bool IsQtyRegistration { get; set; }
    /// <summary>
    /// آیا آیتم فاکتور با مبلغ صفر مجاز است
    /// </summary>
    public bool IsAllowZeroPrice { get; set; }
    /// <summary>
    /// شماره صورتحساب فاکتور مرتبط
    /// </summary>
    public long? ReferenceCode { get; set; }
    /// <summary>
    /// آدرس ارسال کالا
    /// </summary>
    public string? ProductDeliveryAddress { get; set; }
    /// <summary>
    /// شناسه نحوه تسویه
    /// </summary>
    public long? SaleSystemCode { get; set; }
    /// <summary>
    /// نوع ثبت
    /// </summary>
    public string? RegistrationType { get; set; }
    /// <summary>
    /// DTO نوع ارز
    /// </summary>
    public General.CurrencyType.CurrencyTypeDto CurrencyType { get; set; }
    /// <summary>
    /// آیا فاکتور پیش نویس و قابل ویرایش توسط ربات ها است؟
    /// </summary>
    public bool IsExecuteValtelixRobot { get; set; } = true;
    /// <summary>
    /// Dto نوع سند فاکتور
    /// </summary>
    public WareHouse.DocumentType.DocumentTypeDto DocumentType { get; set; }
    /// <summary>
    /// Dto صاحب فاکاتور
    /// </summary>
    public General.Correspondent.CorrespondentDto? Correspondent { get; set; }
    /// <summary>
    /// Dto مبدا مقصد فاکتور
    /// </summary>      
    public WareHouse.Store.StoreDto? Store { get; set; }
    /// <summary>
    /// مجموعه داده های فاکتور 
    /// </summary>
    public IEnumerable<FactorItemParamDto> Items { get; set; }
    /// <summary>
    /// واحدهای شمارش ثانویه
    /// </summary>
    public IEnumerable<WareHouse.Product.SecondaryUnitDto> SecondaryUnits { get; set; }
    /// <summary>
    /// حالت فروشگاه
    /// </summary>
    public bool IsShopMode { get; set; }
    /// <summary>
    /// داده های ثبت شده برای تسویه قلم فاکتور                   
    /// </summary>
    public IEnumerable<FactorTrsItemParamDto> TrsItems { get; set; }
    /// <summary>
    /// مبلغ گرد شده فاکتور - ارزی
    /// </summary>
    public decimal RoundAmount { get; set; }
    /// <summary>
    /// مبلغ گرد شده فاکتور - پایه
    /// </summary>
    public decimal RoundAmountBase { get; set; }
}
public class FactorTrsItemParamDto
{


}
/// <summary>
/// Cash settlement data for an invoice, holding the cash desk and an optional tracking number.
/// </summary>
public class FactorTrsItemCashParamDto
{
    /// <summary>
    /// شناسه صندوق
    /// </summary>
    public long CashDeskCode { get; set; }
    /// <summary>
    /// شماره چک
    /// </summary>
    public string? TrackingCode { get; set; }
}


/// <summary>
/// A tracked product line with its remaining quantity, identified by serial number and expiry date.
/// </summary>
public class TrackingStateFactorItemDto
{
    /// <summary>
    /// شناسه کالا
    /// </summary>
    public long ProductCode { get; set; }
    /// <summary>
    /// نام فروش
    /// </summary>
    public string ProductName { get; set; }
    /// <summary>
    /// تاریخ انقضا
    /// </summary>
    public string? ProductExpireDate { get; set; }
    /// <summary>
    /// شماره سریال
    /// </summary>
    public string? ProductSerialNumber { get; set; }
    /// <summary>
    /// تعداد مانده
    /// </summary>
    public decimal QtyRemained { get; set; }
}
