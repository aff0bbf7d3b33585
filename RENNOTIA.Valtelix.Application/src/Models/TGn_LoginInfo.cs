/*
 * Extends LoginInfoModel with admin and expiry flags, a password and a ConnectionSection.
 * ServerIndex and Database are null when ConnectionSection is null.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class TGn_LoginInfo : LoginInfoModel
    {
        public bool IsSystemAdmin { get; set; }
        public bool IsExpired  { get; set; }
        public int?  ServerIndex           { get => ConnectionSection?.ServerIndex; }
        public string Database             { get => ConnectionSection?.Database; }
        /// <summary>
        /// Joins SessionId, server, database and password with semicolons, then applies
        /// CodeStringDotNet to the result.
        /// </summary>
        public string SessionIdDll      { get => (SessionId + ";" + ConnectionSection?.Server + ";" +  ConnectionSection?.Database + ";" + ConnectionSection?.Password).CodeStringDotNet(); }
        public string Password    { get; set; }
        public ConnectionSectionModel ConnectionSection  { get; set; }
    }
}
