/*
 * Async typed cache contract: get, set with a time-to-live, remove one key, or remove by a prefix
 * together with a database name.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.Caching;

public interface ICacheService
{
    Task<T?> GetAsync<T>(string key, CancellationToken cancellationToken = default);
    Task SetAsync<T>(string key, T value, TimeSpan ttl, CancellationToken cancellationToken = default);
    Task RemoveAsync(string key, CancellationToken cancellationToken = default);
    Task RemoveByPrefixAsync(string prefix, string dbName, CancellationToken ct = default);
}
