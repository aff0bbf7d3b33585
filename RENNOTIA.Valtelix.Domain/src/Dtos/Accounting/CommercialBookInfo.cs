namespace RENNOTIA.Valtelix.Domain.Dtos.Accounting
{
    /// <summary>
    /// A commercial book (دفتر الکترونیکی) export for a date range, a row of table
    /// Hs_CommercialBook. The insert writes the generated Code back; the dates are text.
    /// </summary>
    public class CommercialBookInfo
    {
        public int Code { get; set; }
        public string? FromDate { get; set; }
        public string? ToDate { get; set; }
        public string? TrackingNo { get; set; }
        public string? Description { get; set; }
        public int GroupedBy { get; set; }
        public byte[]? XlsData { get; set; }
    }
}
