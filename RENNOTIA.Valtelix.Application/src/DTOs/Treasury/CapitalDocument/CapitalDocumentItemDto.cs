/*
 * One line of a capital document: its code, parent DocumentSerial, summary, amount, tracking code
 * and date, the subsidiary, detail, cost center and project accounts by code, id and name, and an
 * Index.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;

public class CapitalDocumentItemDto {
    public long    Code                     { get; set; }
    public long    DocumentSerial           { get; set; }
    public string  Summary                  { get; set; }
    public decimal Amount                   { get; set; }
    public string  TrackingCode             { get; set; }
    /// <summary>
    /// TrackingDate is a DateTime with a parallel local-format string in TrackingDateLocal.
    /// </summary>
    public DateTime TrackingDate            { get; set; }
    public string  TrackingDateLocal        { get; set; }
    public long?   SubsidiaryAccountCode    { get; set; }
    public string  SubsidiaryAccountName    { get; set; }
    public long?   DetailAccountCode        { get; set; }
    public long?   DetailAccountId          { get; set; }
    public string  DetailAccountName        { get; set; }
    public long?   CostCenterAccountCode    { get; set; }
    public long?   CostCenterAccountId      { get; set; }
    public string  CostCenterAccountName    { get; set; }
    public long?   ProjectAccountCode       { get; set; }
    public long?   ProjectAccountId         { get; set; }
    public string  ProjectAccountName       { get; set; }
    /// <summary>
    /// Index is a plain int, and this type applies no uniqueness or ordering check to it.
    /// </summary>
    public int     Index                    { get; set; }
}
