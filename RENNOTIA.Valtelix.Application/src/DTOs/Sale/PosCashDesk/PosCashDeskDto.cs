/*
 * Records one cash-desk session: the opening user, fiscal year, open and close dates with their
 * text forms, initial balance, store and closing figures.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;

public class PosCashDeskDto
{
    public long Code { get; set; }
    public int UserCode { get; set; }
    public short FiscalYear { get; set; }
    public DateTime OpenDate { get; set; }
    public string OpenDateLocal { get; set; } = null!;
    /// <summary>
    /// CloseDate, CloseDateLocal and IsClosed are set independently, so the class does not force a
    /// closed desk to carry a close date.
    /// </summary>
    public DateTime? CloseDate { get; set; }
    public string? CloseDateLocal { get; set; }
    public decimal InitialBalance { get; set; }
    public string? Summary { get; set; }
    public short? ShoppingCenterCode { get; set; }
    public long StoreCode { get; set; }
    public bool IsClosed { get; set; }
    public long? TrsDocumentSerial { get; set; }
    public long? ReturnedTrsDocumentSerial { get; set; }
    public long? CashDeskCode { get; set; }
    public decimal? CashClosed { get; set; }
}
