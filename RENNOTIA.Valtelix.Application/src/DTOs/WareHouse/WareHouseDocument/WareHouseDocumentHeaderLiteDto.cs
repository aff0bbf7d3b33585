namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
// این DTOها بر اساس Entity های کامل نوشته شده اند و شامل مقادیر نهایی سند انبار هستند
public sealed class WareHouseDocumentHeaderLiteDto
{
    /// <summary>
    /// A light header of a warehouse document with its certain and control states.
    /// </summary>
    public long Number { get; set; }
    public long Serial { get; set; }
    public long? AccDocumentNumber { get; set; }
    public long? TrsDocumentSerial { get; set; }
    public bool IsCertained { get; set; }
    public bool IsControled { get; set; }
    public int DocumentTypeParentCode { get; set; }
    public string? DocumentTypeName { get; set; }
    public long? PosSystemCode { get; set; }
    public string? TaxPayersId { get; set; }
    public string? TaxPayersReference { get; set; }
    public DateTime Date { get; set; }
    public string? DateLocal { get; set; }
    /// <summary>
    /// Nullable, so null can mean there is no linked accounting document.
    /// </summary>
    public bool? IsCertainedAccDocument { get; set; }

}
