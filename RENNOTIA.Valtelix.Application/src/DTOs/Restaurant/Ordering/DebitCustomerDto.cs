namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// One row of the debtor customers page. The handler passes the repository's page through as it
/// is and reads no field of it, so the columns are those the repository's query returns.
/// </summary>
public class DebitCustomerDto
{
    public long CustomerCode { get; set; }
    public string CustomerName { get; set; }
    public string MobileNo { get; set; }
    public int InvoiceCount { get; set; }
    public decimal DebitAmount { get; set; }
}
