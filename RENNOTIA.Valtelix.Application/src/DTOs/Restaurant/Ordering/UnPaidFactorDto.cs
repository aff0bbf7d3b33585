namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// One row of the unpaid invoices page, for all customers or for one. The handler passes the
/// repository's page through as it is and reads no field of it, so the columns are those the
/// repository's query returns.
/// </summary>
public class UnPaidFactorDto
{
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
    public long InvoiceNumber { get; set; }
    public DateTime InvoiceDate { get; set; }
    public long CustomerCode { get; set; }
    public string CustomerName { get; set; }
    public decimal TotalPrice { get; set; }
    public decimal SettleAmount { get; set; }
    public decimal RemainedAmount { get; set; }
}
