/*
 * Input for one capital document item with summary, amount and tracking data; Code is optional and
 * nullable.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;

public class CapitalDocumentItemParamDto {
    public string   Summary     { get; set; }
    public decimal  Amount      { get; set; }
    public string   TrackingCode { get; set; }
    public DateTime TrackingDate { get; set; }
    public long?    Code         { get; set; }
}
