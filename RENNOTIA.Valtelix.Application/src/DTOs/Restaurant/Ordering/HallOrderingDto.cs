namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// A hall order row. It carries table and hall references, start and end times, invoice identity, a
/// price breakdown, payment figures, correspondent data, flags and print counters.
/// </summary>
public class HallOrderingDto
{
    public long Code { get; set; }
    /// <summary>
    /// TableCode and HallCode are both nullable, so a row may name no table or no hall.
    /// </summary>
    public short? TableCode { get; set; }
    public string? TableName { get; set; }
    public short GuestCount { get; set; }
    public short? HallCode { get; set; }
    public string? HallName { get; set; }
    public DateTime? StartDate { get; set; }
    public string? StartDateLocal { get; set; }
    public DateTime? EndDate { get; set; }
    public string? EndDateLocal { get; set; }
    public decimal NetPrice { get; set; }
    /// <summary>
    /// A stored count of seconds. Nothing here derives it from StartDate and EndDate.
    /// </summary>
    public long TotalSeconds { get; set; }
    /// <summary>
    /// Nullable here, and FiscalYear is an int, while DeliveryOrderingDto uses a non-null long
    /// serial and a short year.
    /// </summary>
    public long? InvoiceSerial { get; set; }
    public int? FiscalYear { get; set; }
    public DateTime RegDate { get; set; }
    public string? RegTime { get; set; }
    public string? RegDateLocal { get; set; }
    public decimal PrePaymentAmount { get; set; }
    public decimal SettleAmount { get; set; }
    public decimal RemainedAmount { get; set; }
    public decimal SumPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    public long Number { get; set; }
    public string? CorrespondentTitle { get; set; }
    /// <summary>
    /// A string here, while OrderingInvoiceDto and ReserveOrderingDto hold the correspondent code
    /// as a long.
    /// </summary>
    public string? CorrespondentCode { get; set; }
    public decimal TipAmount { get; set; }
    public decimal ShippingCostAmount { get; set; }
    public decimal ServiceAmount { get; set; }
    public string? IssuerUserName { get; set; }
    public bool IsConfirmed { get; set; }
    public bool IsCanceled { get; set; }
    public bool IsReserve { get; set; }
    /// <summary>
    /// Only store and cash desk counters exist here; there is no courier counter as in
    /// DeliveryOrderingDto.
    /// </summary>
    public byte StorePrintCount { get; set; }
    public byte CashDeskPrintCount { get; set; }
    public DateTime? SettleDateTime { get; set; }
    public string? SettleDateTimeLocal { get; set; }
    public decimal RoundAmount { get; set; }
}
