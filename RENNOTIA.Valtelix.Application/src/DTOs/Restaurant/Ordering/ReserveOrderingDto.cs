namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// A reservation row with its date and hour range, guest count, type code and name, correspondent,
/// invoice identity, settlement and rounding figures.
/// </summary>
public class ReserveOrderingDto
{
    public long Code { get; set; }
    public long CustomerCode { get; set; }
    public string? CeremonyType { get; set; }
    public DateTime RegDate { get; set; }
    public string? RegDateLocal { get; set; }
    public string? CorrespondentTitle { get; set; }
    public DateTime Date { get; set; }
    public string? DateLocal { get; set; }
    /// <summary>
    /// FromHour and ToHour are strings, so nothing here checks their format or order.
    /// </summary>
    public string? FromHour { get; set; }
    public string? ToHour { get; set; }
    public short GuestCount { get; set; }
    public int DocumentTypeCode { get; set; }
    public long CorrespondentCode { get; set; }
    public long InvoiceSerial { get; set; }
    public short FiscalYear { get; set; }
    /// <summary>
    /// A byte here, while the reserve input DTOs use the OrderingType enum.
    /// </summary>
    public byte Type { get; set; }
    public string? TypeName { get; set; }
    public string? Address { get; set; }
    public bool IsDone { get; set; }
    /// <summary>
    /// A nullable serial, kept apart from the non-null InvoiceSerial.
    /// </summary>
    public long? OrderingInvoiceSerial { get; set; }
    public decimal SettleAmount { get; set; }
    public decimal RoundAmount { get; set; }
}
