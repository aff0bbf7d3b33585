/*
 * Per-session update holding a session id, the latest request time and a token.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WebSession;

public class BulkSessionUpdateDto
{
    public string SessionId { get; set; }
    public DateTime LastRqTime { get; set; }
    public string Token { get; set; }

}
