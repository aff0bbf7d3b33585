/*
 * A web session record: session id, token, first and last request times, and whether the login was
 * made by token.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Extended
{
    public class WebSessionDto
    {
        public string SessionId { get; set; }
        public string Token { get; set; }
        public DateTime FirstRequestTime { get; set; }
        public DateTime LastRequestTime { get; set; }
        public bool IsLoginByToken { get; set; }
    }
}
