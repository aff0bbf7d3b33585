/*
 * Token with its last request time, login-by-token flag and session id.
 */
using System;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class TokenModel
    {
        public string   Token       { get; set; }
        public DateTime LastRqTime { get; set; }
        public bool IsLoginByToken { get; set; }
        public string SessionId    { get; set; }
    }
}
