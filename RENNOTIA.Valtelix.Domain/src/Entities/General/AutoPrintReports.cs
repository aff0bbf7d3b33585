/*
 * Entity for one automatic print request, whose constructor takes every column except Url. Nearly
 * every value is nullable, and all have public setters, so fields can be changed after
 * construction.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// One automatic print request, stored in Gn_AutoPrintReports; the insert also queues an
    /// AutoTask for the print spooler.
    /// </summary>
    [Table("Gn_AutoPrintReports")]
    public class AutoPrintReports
    {
        /// <summary>
        /// Code is nullable and passed in, so a new request can be built with a null code.
        /// </summary>
        public AutoPrintReports(long? code, int? codeAutoPrint, int? resendCount, string reportParams,
            DateTime? regDateTime, int? doneState, DateTime? sendDateTime, DateTime? dueDateTime,
            string sessionId, string printerName, int? idFactor, int? codeYear)
        {
            Code = code;
            CodeAutoPrint = codeAutoPrint;
            ResendCount = resendCount;
            ReportParams = reportParams;
            RegDateTime = regDateTime;
            DoneState = doneState;
            SendDateTime = sendDateTime;
            DueDateTime = dueDateTime;
            SessionId = sessionId;
            PrinterName = printerName;
            IdFactor = idFactor;
            CodeYear = codeYear;
        }

        public long? Code { get; set; }
        public int? CodeAutoPrint { get; set; }
        /// <summary>
        /// Url is the only property the constructor leaves unset; it stays null until assigned.
        /// </summary>
        public string? Url { get; set; }
        public int? ResendCount { get; set; }
        public string ReportParams { get; set; }
        public DateTime? RegDateTime { get; set; }
        /// <summary>
        /// DoneState is a plain nullable int, and this type defines no named states for it.
        /// </summary>
        public int? DoneState { get; set; }
        public DateTime? SendDateTime { get; set; }
        public DateTime? DueDateTime { get; set; }
        public string SessionId { get; set; }
        public string PrinterName { get; set; }
        public int? IdFactor { get; set; }
        public int? CodeYear { get; set; }
    }
}
