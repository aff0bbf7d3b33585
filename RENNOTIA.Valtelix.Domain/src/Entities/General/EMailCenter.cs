using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// An outgoing e-mail in the queue table Gn_Email_Center; registration date and time are taken
    /// when the entry is made, and the insert assigns the code.
    /// </summary>
    [Table("Gn_Email_Center")]
    public class EMailCenter
    {
        public EMailCenter(string? activeDateLocal, string? activeTime, string? emailAddress, string? message,
            string? reportCode, string? reportParameters)
        {
            ActiveDateLocal = activeDateLocal;
            ActiveTime = activeTime;
            EmailAddress = emailAddress;
            Message = message;
            ReportCode = reportCode;
            ReportParameters = reportParameters;
            RegDateLocal = DateTime.Now.GetSystemDate();
            RegTime = DateTime.Now.GetFullTime();
        }

        public long Code { get; set; }
        /// <summary>
        /// Stored in MsgText.
        /// </summary>
        public string? Message { get; set; }
        public string? EmailAddress { get; set; }
        /// <summary>
        /// Date and time from which the e-mail may be sent; empty means at once.
        /// </summary>
        public string? ActiveDateLocal { get; set; }
        public string? ActiveTime { get; set; }
        public string RegDateLocal { get; set; }
        public string RegTime { get; set; }
        public string? ReportCode { get; set; }
        public string? ReportParameters { get; set; }
    }
}
