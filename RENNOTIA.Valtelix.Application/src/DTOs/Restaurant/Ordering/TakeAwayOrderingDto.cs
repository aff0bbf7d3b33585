/*
 * A take-away order row with invoice identity, registration time, net price, payment figures,
 * flags and print counters.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class TakeAwayOrderingDto
{
    public long Code { get; set; }
    public long Number { get; set; }
    public DateTime RegDate { get; set; }
    public string? RegDateLocal { get; set; }
    public string? RegTime { get; set; }
    public string? Summary { get; set; }
    public decimal NetPrice { get; set; }
    public string? CorrespondentTitle { get; set; }
    public long InvoiceSerial { get; set; }
    /// <summary>
    /// Named InvoiceFiscalYear here, while DeliveryOrderingDto names the same short field
    /// FiscalYear.
    /// </summary>
    public short InvoiceFiscalYear { get; set; }
    public decimal PrePaymentAmount { get; set; }
    public decimal SettleAmount { get; set; }
    /// <summary>
    /// Stored as given and not derived from the other amounts.
    /// </summary>
    public decimal RemainedAmount { get; set; }
    public decimal TipAmount { get; set; }
    public decimal ShippingCostAmount { get; set; }
    public decimal ServiceAmount { get; set; }
    public string? IssuerUserName { get; set; }
    public bool IsConfirmed { get; set; }
    public bool IsCanceled { get; set; }
    public bool IsReserve { get; set; }
    /// <summary>
    /// Only store and cash desk counters exist; there is no courier counter as in
    /// DeliveryOrderingDto.
    /// </summary>
    public byte StorePrintCount { get; set; }
    public byte CashDeskPrintCount { get; set; }
    public DateTime? SettleDateTime { get; set; }
    public string? SettleDateTimeLocal { get; set; }
    public decimal RoundAmount { get; set; }
}
