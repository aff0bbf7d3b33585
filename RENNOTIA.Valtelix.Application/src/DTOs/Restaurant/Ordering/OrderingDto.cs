/*
 * A flat view of an order that puts hall, take-away, delivery and reserve fields side by side in
 * one type. Type is a byte rather than the OrderingType enum.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class OrderingDto
{
    public short? TableCode { get; set; }
    public short? GuestCount { get; set; }
    public DateTime RegDate { get; set; }
    public string? RegDateLocal { get; set; }
    public DateTime? StartDate { get; set; }
    public string? StartDateLocal { get; set; }
    public DateTime? EndDate { get; set; }
    public string? EndDateLocal { get; set; }
    public long InvoiceSerial { get; set; }
    public short InvoiceFiscalYear { get; set; }
    public long Code { get; set; }
    public byte Type { get; set; }
    /// <summary>
    /// A separate byte beside Type, holding the take-away kind.
    /// </summary>
    public byte TakeAwayType { get; set; }
    public decimal DeliveryCourierShareAmount { get; set; }
    public string? Summary { get; set; }
    /// <summary>
    /// DeliveryLat and DeliveryLng are non-nullable floats, unlike the nullable Lat and Lng in the
    /// delivery input DTOs.
    /// </summary>
    public float DeliveryLat { get; set; }
    public float DeliveryLng { get; set; }
    /// <summary>
    /// Nullable here, as are the shipping amounts and RoundAmount, though the order row DTOs
    /// declare these fields non-null.
    /// </summary>
    public decimal? TipAmount { get; set; }
    public DateTime? DeliveryDateTime { get; set; }
    public string? DeliveryDateLocal { get; set; }
    public string? DeliveryTime { get; set; }
    public string? DeliveryAddress { get; set; }
    public long Number { get; set; }
    public bool IsReserve { get; set; }
    public string? ReserveCeremonyType { get; set; }
    public string? ReserveFromHour { get; set; }
    public string? ReserveToHour { get; set; }
    /// <summary>
    /// A non-null long here, but nullable in OrderingParamDto.
    /// </summary>
    public long AudienceCode { get; set; }
    public decimal? ShippingCostAmount { get; set; }
    public decimal? ShippingCostNetAmount { get; set; }
    public byte CourierPrintCount { get; set; }
    public byte StorePrintCount { get; set; }
    public byte CashDeskPrintCount { get; set; }
    public long TotalSeconds { get; set; }
    public string? RegTime { get; set; }
    public long? CourierCorrespondentCode { get; set; }
    public string? CourierCorrespondentName { get; set; }
    public byte? DeliveryType { get; set; }
    /// <summary>
    /// A nullable int here, while OrderingInvoiceDto holds PagerNo as a non-null short.
    /// </summary>
    public int? PagerNo { get; set; }
    public decimal? RoundAmount { get; set; }
}
