/*
 * Stores and reads typed values in the current HTTP session as JSON strings under a key. Without
 * an HttpContext or session, Set does nothing and Get returns default.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Session;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Session;

public class SessionService : ISessionService
{
    private IHttpContextAccessor _httpContextAccessor;

    public SessionService(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    public void Set<T>(string key, T value)
    {
        var session = _httpContextAccessor.HttpContext?.Session;
        session?.SetString(key, JsonSerializer.Serialize(value));
    }

    public T? Get<T>(string key)
    {
        var session = _httpContextAccessor.HttpContext?.Session;
        var value = session?.GetString(key);
        // A missing key yields default(T), for example null for reference types and 0 for int.
        return value is null ? default : JsonSerializer.Deserialize<T>(value);
    }
}
