using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.SmsCenter
{
    /// <summary>
    /// An SMS text kept in table GN_SmsDefaults and tied to the event named by EventCode. A code
    /// of zero marks a new template; the repository then takes the next free code.
    /// </summary>
    [Table("GN_SmsDefaults")]
    public class SmsTemplate
    {
        public SmsTemplate(string title, string message, int eventCode, long code)
        {
            Title = title;
            Message = message;
            EventCode = eventCode;
            Code = code;
        }

        public long Code { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public int EventCode { get; set; }
    }
}
