/*
 * Capital document read shapes. CapitalDocumentDto extends the header with its item collection.
 * CapitalDocumentHeaderDto holds the capitalist, dates, numbering, fiscal year, confirmation
 * state, total and the capitalist's accounts by id, code and name. CapitalDocumentHeaderLiteDto
 * keeps only the serial, the confirmation flag and the accounting document number.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;

public class CapitalDocumentDto : CapitalDocumentHeaderDto {
    public IEnumerable<CapitalDocumentItemDto> Items { get; set; }
}

public class CapitalDocumentHeaderDto {
    public long     CapitalistCode                     { get; set; }
    public string   CapitalistName                     { get; set; }
    public string   Summary                            { get; set; }
    /// <summary>
    /// Date is kept both as a DateTime and as a local-format string in DateLocal; nothing here
    /// keeps the two in step.
    /// </summary>
    public DateTime Date                               { get; set; }
    public string   DateLocal                          { get; set; }
    public long     Number                             { get; set; }
    public long     Serial                             { get; set; }
    /// <summary>
    /// Nullable, so null means no accounting document number is set.
    /// </summary>
    public long?    AccDocumentNumber                  { get; set; }
    public short    FiscalYear                         { get; set; }
    public bool     IsConfirmed                        { get; set; }
    public string   IsConfirmedName                    { get; set; }
    public decimal  SumAmount                          { get; set; }
    public long     CapitalistSubsidiaryAccountCode    { get; set; }
    public string   CapitalistSubsidiaryAccountName    { get; set; }
    public long     CapitalistDetailAccountId          { get; set; }
    /// <summary>
    /// Cost center and project ids and codes are nullable, while the detail account id and code are
    /// not.
    /// </summary>
    public long?    CapitalistCostCenterAccountId      { get; set; }
    public long?    CapitalistProjectAccountId         { get; set; }
    public long     CapitalistDetailAccountCode        { get; set; }
    public long?    CapitalistCostCenterAccountCode    { get; set; }
    public long?    CapitalistProjectAccountCode       { get; set; }
    public string   CapitalistDetailAccountName        { get; set; }
    public string   CapitalistCostCenterAccountName    { get; set; }
    public string   CapitalistProjectAccountName       { get; set; }
    public int      IssuerUserCode                     { get; set; }
}

public class CapitalDocumentHeaderLiteDto {
    public long  Serial               { get; set; }
    public bool  IsConfirmed          { get; set; }
    public long? AccDocumentNumber    { get; set; }
}
