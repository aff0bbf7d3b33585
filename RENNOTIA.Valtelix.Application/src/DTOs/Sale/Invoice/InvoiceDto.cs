/*
 * Carries a full invoice as it is read back: the date as both a DateTime and a local string, the
 * correspondents, marketer, document type, currency, item count, stored totals and tax payer
 * identifiers. Totals are held as given, and nothing here works out SumNetPrice from the other
 * sums.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public class InvoiceDto
{
    public short FiscalYear { get; set; }
    public DateTime Date { get; set; }
    public string DateLocal { get; set; }
    public string Time { get; set; }
    public long Serial { get; set; }
    public long Number { get; set; }
    public long CorrespondentCode { get; set; }
    public string CorrespondentName { get; set; }
    /// <summary>
    /// Besides the separate name and description fields, a combined name-with-description string is
    /// carried as a field of its own.
    /// </summary>
    public string CorrespondentNameWithDesc { get; set; }
    public string CorrespondentDesc { get; set; }
    /// <summary>
    /// The second correspondent, shopping center and marketer are optional and are null when
    /// absent.
    /// </summary>
    public long? Correspondent2Code { get; set; }
    public string Correspondent2Name { get; set; }
    public long? ShoppingCenterCode { get; set; }
    public string ShoppingCenterName { get; set; }
    public long? MarketerCode { get; set; }
    public string MarketerName { get; set; }
    public int DocumentTypeCode { get; set; }
    public string DocumentTypeName { get; set; }
    public int DocumentTypeParentCode { get; set; }
    public string Summary { get; set; }
    public string ProductDeliveryAddress { get; set; }
    public long CurrencyTypeCode { get; set; }
    public string CurrencyTypeName { get; set; }
    public decimal CurrencyRate { get; set; }
    public int ItemCount { get; set; }
    public decimal SumPrice { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumTax { get; set; }
    public decimal SumToll { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumNetPrice { get; set; }
    public string TaxPayersId { get; set; } // شماره یکتایی صورتحساب الکترونیکی
    public string TaxPayersTrackingId { get; set; } // شماره پیگیری مالیاتی
    public string TaxPayersReferenceId { get; set; } // شماره فاکتور مالیاتی مرجع
    public short TaxPayersTemplateCode { get; set; } // شماره الگوی مالیاتی
    /// <summary>
    /// Template and type codes are short values, each paired with a name string; InvoiceHeader1Dto
    /// holds its template and type as nullable ints instead.
    /// </summary>
    public string TaxPayersTemplateName { get; set; }
    public short TaxPayersTypeCode { get; set; } // شماره نوع صورتحساب مالیاتی
    public string TaxPayersTypeName { get; set; }
}
