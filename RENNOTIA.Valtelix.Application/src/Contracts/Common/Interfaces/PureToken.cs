/*
 * Carries a session string, server index, lock serial and database name as one plain settable
 * object.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.Common.Interfaces
{
    public class PureToken
    {
        public string Session { get; set; }
        public int ServerIndex { get; set; }
        public string LockSerial { get; set; }
        public string DataBaseName { get; set; }
    }
}
