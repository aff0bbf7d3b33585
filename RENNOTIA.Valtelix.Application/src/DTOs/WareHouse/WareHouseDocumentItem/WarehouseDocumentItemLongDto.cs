namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;

/// <summary>
/// این مدل برای نماش آسان در تب سند برگشتی استفاده میشود
/// </summary>
public class WareHouseDocumentItemLongDto : WareHouseDocumentItemDto
{
    /// <summary>
    /// A line together with the header fields of its document.
    /// </summary>
    public long DocumentSerial { get; set; }
    public long DocumentNumber { get; set; }
    public DateTime DocumentDate { get; set; }
    public string? DocumentDateLocal { get; set; }

    public string? CorrespondentName { get; set; }
    public long CorrespondentCode { get; set; }

    public int DocumentTypeCode { get; set; }
    public string? DocumentTypeName { get; set; }    // نام نوع سند

    public long StoreCode { get; set; }
    public string? StoreName { get; set; }

    // راهنمای مالی
    public long? AccDocumentNumber { get; set; }
    public long CurrencyTypeCode { get; set; }
    public string? CurrencyTypeName { get; set; }
    /// <summary>
    /// The decimal places for amounts in this currency.
    /// </summary>
    public int CurrencyTypeDecimalCount { get; set; }

    public decimal CurrencyRate { get; set; }

    public short? ProductBarcodeType { get; set; }
    public bool ProductTaxInPrice { get; set; }
    public bool ProductCanReturn { get; set; }      // اصلاح سند برگشت
    public bool ProductIsServices { get; set; }
    public string? ProductUnitName { get; set; }

    // برای نمایش کالای تعریف شده مالیاتی به خریدار، بدون در نظر گرفتن مالیات فروشنده
    public string? ProductTaxId { get; set; }
    /// <summary>
    /// The byte code chooses a default tax rate, as the comment beside it explains.
    /// </summary>
    public byte ProductTaxTypeCode { get; set; }    // اگر 248 باشد به صورت پیش فرض -0,5% و اگر 249 بود 0% باشد

    // رهگیری
    public string? ProductTrackingState { get; set; }

    /// <summary>
    /// The cost price of the line.
    /// </summary>
    public decimal PrimeCost { get; set; }



    public bool IsCertained { get; set; }
    public string? IsCertainedTitle { get; set; }
}
