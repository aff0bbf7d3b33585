/*
 * Capital document inputs: CapitalDocumentParamDto holds the capitalist, summary, date, an
 * optional number and the item inputs, and SetAccountCapitalDocumentItemParamDto assigns accounts
 * to an item by its code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;

public class CapitalDocumentParamDto {
    public long                              CapitalistCode { get; set; }
    public string                            Summary        { get; set; }
    public DateTime                          Date           { get; set; }
    public long?                             Number         { get; set; }
    public IEnumerable<CapitalDocumentItemParamDto> Items    { get; set; }
}

/// <summary>
/// Only SubsidiaryAccountCode is non-nullable; detail, cost center and project codes may be null.
/// </summary>
public class SetAccountCapitalDocumentItemParamDto {
    public long  Code                   { get; set; }
    public long  SubsidiaryAccountCode  { get; set; }
    public long? DetailAccountCode      { get; set; }
    public long? CostCenterAccountCode  { get; set; }
    public long? ProjectAccountCode     { get; set; }
}
