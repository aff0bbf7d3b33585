namespace RENNOTIA.Valtelix.Application.DTOs.General;

/// <summary>
/// Holds a treasury document's accounting document number, short fiscal year, confirmed flag,
/// serial and number.
/// </summary>
public class TreasuryDocumentHeaderLiteDto
{
    public long AccDocumentNumber { get; set; }
    public short FiscalYear { get; set; }
    public bool IsConfirmed { get; set; }
    public long Serial { get; set; }
    public long Number { get; set; }
}
