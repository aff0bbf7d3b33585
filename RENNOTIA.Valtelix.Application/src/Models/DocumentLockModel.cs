/*
 * Records a lock on a document: serial, user, session, object name, SanadCode and EnteranceTime.
 */
using System;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class DocumentLockModel
    {
        public string LockSerial { get; set; }
        public string UserName { get; set; }
        public string SessionId { get; set; }
        public string ObjectName { get; set; }
        public string SanadCode { get; set; }
        public DateTime EnteranceTime { get; set; }
    }
}
