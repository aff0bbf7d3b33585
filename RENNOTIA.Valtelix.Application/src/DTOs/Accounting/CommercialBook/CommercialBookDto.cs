/*
 * Describes a commercial book entry over a date range held as strings. It carries a tracking
 * number, a description, Excel data as raw bytes or a URL, a nullable updated flag and an integer
 * grouping mode.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;

public class CommercialBookDto
{
    public int Code { get; set; }
    public string FromDate { get; set; }
    public string ToDate { get; set; }
    public string TrackingNo { get; set; }
    public string Description { get; set; }
    public byte[] XlsData { get; set; }
    public string XlsDataUrl { get; set; }
    public bool? IsUpdated { get; set; }
    public int GroupedBy { get; set; }
}
