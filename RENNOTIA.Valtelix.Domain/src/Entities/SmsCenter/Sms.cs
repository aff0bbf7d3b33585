using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.SmsCenter
{
    /// <summary>
    /// A text message in the queue table Gn_SmsCenter; the insert assigns the code and stores it as
    /// waiting to be sent, and the update records the send result.
    /// </summary>
    [Table("Gn_SmsCenter")]
    public class Sms
    {
        public Sms()
        {
        }

        public Sms(string mobileNo, string message, string regDateLocal, string regTime, string? activeDateLocal,
            string? activeTime)
        {
            MobileNo = mobileNo;
            Message = message;
            RegDateLocal = regDateLocal;
            RegTime = regTime;
            ActiveDateLocal = activeDateLocal;
            ActiveTime = activeTime;
        }

        public long Code { get; set; }
        /// <summary>
        /// Stored in TelNo.
        /// </summary>
        public string MobileNo { get; set; }
        /// <summary>
        /// Stored in MsgText.
        /// </summary>
        public string Message { get; set; }
        public string RegDateLocal { get; set; }
        public string RegTime { get; set; }
        /// <summary>
        /// Date and time from which the message may be sent; empty means at once.
        /// </summary>
        public string? ActiveDateLocal { get; set; }
        public string? ActiveTime { get; set; }
        /// <summary>
        /// Stored in SmsState.
        /// </summary>
        public byte State { get; set; }
        public string SendReceiveDateLocal { get; set; }
        public string SendReceiveTime { get; set; }
        /// <summary>
        /// Stored in LastError.
        /// </summary>
        public string Error { get; set; }
        /// <summary>
        /// Stored in ReturnID.
        /// </summary>
        public string ReqId { get; set; }
    }
}
