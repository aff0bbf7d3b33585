/*
 * Carries a new invoice: header fields, store, correspondent and optional second correspondent,
 * marketer, shopping center, currency and settlement type. Product lines go in Items and payment
 * lines in TrsItems.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

public class CreateInvoiceVm
{
    public int DocumentTypeCode { get; set; }

    public long? Number { get; set; }

    public long? ReferenceCode { get; set; }

    public string? DateLocal { get; set; }

    public string? Time { get; set; }

    /// <summary>
    /// StoreCode and CorrespondentCode are non-nullable, so they are 0 unless set.
    /// </summary>
    public long StoreCode { get; set; }

    public long CorrespondentCode { get; set; }

    public long? MarketerCode { get; set; }

    public short? ShoppingCenterCode { get; set; }

    public long? Correspondent2Code { get; set; }

    public string? ProductDeliveryAddress { get; set; }

    public string? Summary { get; set; }

    public long? CurrencyTypeCode { get; set; }

    public decimal? CurrencyRate { get; set; }

    public string? CorrespondentName { get; set; }

    public string? CorrespondentPhoneNo { get; set; }

    public long? SettlementTypeCode { get; set; }

    public IEnumerable<InvoiceItemVm>? Items { get; set; }

    public IEnumerable<InvoiceTrsItemVm>? TrsItems { get; set; }
}
