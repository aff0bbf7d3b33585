/*
 * A delivery order row. It combines invoice identity (serial, fiscal year, number), registration
 * and delivery dates in both DateTime and local string forms, courier assignment, payment figures,
 * flags and print counters.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class DeliveryOrderingDto
{
    public long Code { get; set; }
    public long Number { get; set; }
    public short FiscalYear { get; set; }
    public DateTime RegDate { get; set; }
    public string? RegDateLocal { get; set; }
    public string? RegTime { get; set; }
    public DateTime DeliveryDateTime { get; set; }
    public string? DeliveryDateLocal { get; set; }
    /// <summary>
    /// Nullable, unlike Type in the delivery input DTOs, so a row may carry no delivery type.
    /// </summary>
    public byte? DeliveryType { get; set; }
    public string? DeliveryTime { get; set; }
    public string? DeliveryAddress { get; set; }
    public string? Summary { get; set; }
    public decimal NetPrice { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? OrderingChannelName { get; set; }
    public long InvoiceSerial { get; set; }
    /// <summary>
    /// The courier code, courier name and assignment date are all nullable, so a row can exist
    /// without a courier.
    /// </summary>
    public long? CourierCorrespondentCode { get; set; }
    public string? CourierCorrespondentName { get; set; }
    public DateTime? CourierAssignDate { get; set; }
    public string? CourierAssignDateLocal { get; set; }
    public bool IsConfirmed { get; set; }
    public decimal PrePaymentAmount { get; set; }
    public decimal SettleAmount { get; set; }
    /// <summary>
    /// Stored as given. This class does not derive it from NetPrice, PrePaymentAmount or
    /// SettleAmount.
    /// </summary>
    public decimal RemainedAmount { get; set; }
    public decimal CourierShareAmount { get; set; }
    public decimal TipAmount { get; set; }
    public decimal ShippingCostAmount { get; set; }
    public decimal ServiceAmount { get; set; }
    public string? IssuerUserName { get; set; }
    public bool IsCanceled { get; set; }
    public bool IsReserve { get; set; }
    /// <summary>
    /// Each print counter is a byte, so it can hold only values from 0 to 255.
    /// </summary>
    public byte CourierPrintCount { get; set; }
    public byte StorePrintCount { get; set; }
    public byte CashDeskPrintCount { get; set; }
    /// <summary>
    /// Nullable together with its local string, unlike RegDate and DeliveryDateTime.
    /// </summary>
    public DateTime? SettleDateTime { get; set; }
    public string? SettleDateTimeLocal { get; set; }
    public decimal RoundAmount { get; set; }
}
