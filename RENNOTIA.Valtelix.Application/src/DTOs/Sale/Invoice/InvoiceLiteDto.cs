/*
 * Short invoice row with date, net price, ordering channel, correspondent title and phone; the
 * channel, courier correspondent and sub-invoice serial are nullable and may be absent.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public class InvoiceLiteDto
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public string Time { get; set; }
    public DateTime Date { get; set; }
    public string DateLocal { get; set; }
    public decimal NetPrice { get; set; }
    public short? OrderingChannelCode { get; set; }
    public string OrderingChannelName { get; set; }
    public string CorrespondentTitle { get; set; }
    public string CorrespondentTel { get; set; }
    public long? CourierCorrespondentCode { get; set; }
    public long? SubInvoiceSerial { get; set; }
}
