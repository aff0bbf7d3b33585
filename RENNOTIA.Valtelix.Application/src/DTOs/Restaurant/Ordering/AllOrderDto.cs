/*
 * Holds one row of an order listing: invoice identity (factor code, accounting document code,
 * serial, fiscal year, number), correspondent and contact fields, channel, issuer and type, a
 * registration date kept as text, and the money totals and fees.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;


public class AllOrderDto
{
    public int FactorCode { get; set; }

    public int CodeAccDoc { get; set; }

    public string CorrespondentTitle { get; set; }

    public string CorrespondentCode { get; set; }

    public long InvoiceSerial { get; set; }

    public short InvoiceFiscalYear { get; set; }

    public string Mobile { get; set; }

    public string SubscriberCode { get; set; }

    public int OrderCount { get; set; }

    public string OrderingChannelTitle { get; set; }

    public string IssuerUserName { get; set; }

    public string RegDateLocal { get; set; }

    public string Address { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Money fields are decimals, while InvoiceSerial and Number are longs. Nothing here derives
    /// SumNetPrice from the other sums, so each value is whatever the producer sets.
    /// </summary>
    public decimal SumPrice { get; set; }

    public decimal RoundAmount { get; set; }

    public decimal SumDiscount { get; set; }

    public decimal SumValueAdded { get; set; }

    public decimal SumNetPrice { get; set; }

    public decimal ServiceFee { get; set; }

    public decimal DeliveryFee { get; set; }

    public string TypeName { get; set; }

    public long Number { get; set; }
}
