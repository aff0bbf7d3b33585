using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.SmsCenter
{
    /// <summary>
    /// One message in table Gn_SmsCenter. It is stored waiting to be sent; the send result
    /// (date, time, error and the provider's request id) is written back later. Dates are local
    /// date strings, times are time strings.
    /// </summary>
    [Table("Gn_SmsCenter")]
    public class Sms
    {
        /// <summary>
        /// Used by the mappers, which fill the properties one by one.
        /// </summary>
        public Sms()
        {
        }

        public Sms(string mobileNo, string message, string regDateLocal, string regTime,
            string activeDateLocal, string activeTime)
        {
            MobileNo = mobileNo;
            Message = message;
            RegDateLocal = regDateLocal;
            RegTime = regTime;
            ActiveDateLocal = activeDateLocal;
            ActiveTime = activeTime;
        }

        public long Code { get; set; }
        public string MobileNo { get; set; }
        public string Message { get; set; }
        public string RegDateLocal { get; set; }
        public string RegTime { get; set; }
        public string ActiveDateLocal { get; set; }
        public string ActiveTime { get; set; }
        public byte State { get; set; }
        public string SendReceiveDateLocal { get; set; }
        public string SendReceiveTime { get; set; }
        public string Error { get; set; }
        public string ReqId { get; set; }
    }
}
