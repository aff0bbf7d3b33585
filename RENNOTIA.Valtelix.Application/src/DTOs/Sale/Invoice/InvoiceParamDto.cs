/*
 * Carries the input for one invoice together with its items, and Serial is nullable, so the caller
 * may leave it unset.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public class InvoiceParamDto
{
    public int DocumentTypeCode { get; set; }
    public long? Serial { get; set; }
    public long Number { get; set; }
    public DateTime Date { get; set; }
    public string Time { get; set; }
    public long? ReferenceCode { get; set; }
    public long StoreCode { get; set; }
    public long CorrespondentCode { get; set; }
    public string CorrespondentTitle { get; set; }
    public string CorrespondentTel { get; set; }
    public long? Correspondent2Code { get; set; }
    /// <summary>
    /// ShoppingCenterCode is a short here but a long in InvoiceDto.
    /// </summary>
    public short? ShoppingCenterCode { get; set; }
    public long? MarketerCode { get; set; }
    public decimal CurrencyRate { get; set; }
    public long CurrencyTypeCode { get; set; }
    public string Summary { get; set; }
    public string ProductDeliveryAddress { get; set; }
    /// <summary>
    /// Items has no initializer, so it is null unless set, and a lazy sequence runs again each time
    /// it is enumerated.
    /// </summary>
    public IEnumerable<InvoiceItemParamDto> Items { get; set; }
}
