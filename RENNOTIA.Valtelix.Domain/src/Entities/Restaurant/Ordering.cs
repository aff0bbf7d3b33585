using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant;

/// <summary>
/// The restaurant side of a sale invoice, stored in Res_Ordering and tied to its invoice by
/// InvoiceSerial and InvoiceFiscalYear: hall table and guests, delivery or take-away details,
/// reservation and the time the table was taken (StartDate) and left (EndDate).
/// </summary>
[Table("Res_Ordering")]
public class Ordering
{
    public long Code { get; set; }
    public byte Type { get; set; }
    public short? TableCode { get; set; }
    public short? GuestCount { get; set; }
    public DateTime RegDate { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public bool IsReserve { get; set; }
    public string? ReserveCeremonyType { get; set; }
    public long InvoiceSerial { get; set; }
    public short InvoiceFiscalYear { get; set; }
    public DateTime? DeliveryDateTime { get; set; }
    public byte? DeliveryType { get; set; }
    public byte? TakeAwayType { get; set; }
    public string? Summary { get; set; }
    public decimal? TipAmount { get; set; }
    public float? DeliveryLat { get; set; }
    public float? DeliveryLng { get; set; }
    public decimal? DeliveryCourierShareAmount { get; set; }
    public short? DeliveryZoneCode { get; set; }
    public int? Pager { get; set; }
    public long? BaseCode { get; set; }

    public Ordering()
    {
    }

    /// <summary>
    /// An ordering of the given invoice. A null code is stored as 0, so the insert assigns the next
    /// free code.
    /// </summary>
    public Ordering(long invoiceSerial, short invoiceFiscalYear, decimal? tipAmount = null, int? pager = null, long? code = null)
    {
        InvoiceSerial = invoiceSerial;
        InvoiceFiscalYear = invoiceFiscalYear;
        TipAmount = tipAmount;
        Pager = pager;
        Code = code ?? 0;
        RegDate = DateTime.Now;
    }

    /// <summary>
    /// Makes this a reservation on the given date, from fromHour to toHour ("HH:mm"); an hour that
    /// is missing or not a time leaves that end at the start of the day.
    /// </summary>
    public void SetReserveOrdering(byte type, DateTime date, string? fromHour, string? toHour, string? ceremonyType, short? guestCount)
    {
        IsReserve = true;
        Type = type;
        StartDate = AtHour(date, fromHour);
        EndDate = AtHour(date, toHour);
        ReserveCeremonyType = ceremonyType;
        GuestCount = guestCount;
    }

    private static DateTime AtHour(DateTime date, string? hour)
    {
        return TimeSpan.TryParse(hour, out var time) ? date.Date.Add(time) : date.Date;
    }
}
