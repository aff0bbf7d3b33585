using System.Collections.Concurrent;
using Microsoft.Extensions.Caching.Memory;
using RENNOTIA.Valtelix.Application.Contracts.Caching;

namespace RENNOTIA.Valtelix.Infrastructure.Caching;

/// <summary>
/// ICacheService over the process's IMemoryCache. Registered as a singleton, so every request
/// shares one cache. IMemoryCache cannot list its keys, so the keys set here are also kept in
/// _keys for removal by prefix; an entry that expires or is evicted drops its key again.
/// </summary>
public class InMemoryCacheService : ICacheService
{
    private readonly IMemoryCache _memoryCache;
    private readonly ConcurrentDictionary<string, byte> _keys = new();

    public InMemoryCacheService(IMemoryCache memoryCache)
    {
        _memoryCache = memoryCache;
    }

    public Task<T?> GetAsync<T>(string key, CancellationToken cancellationToken = default)
    {
        return Task.FromResult(_memoryCache.TryGetValue(key, out T? value) ? value : default);
    }

    /// <summary>
    /// The entry lives for ttl from now, whether it is read in the meantime or not.
    /// </summary>
    public Task SetAsync<T>(string key, T value, TimeSpan ttl, CancellationToken cancellationToken = default)
    {
        var options = new MemoryCacheEntryOptions()
            .SetAbsoluteExpiration(ttl)
            .RegisterPostEvictionCallback((evictedKey, _, reason, _) =>
            {
                // A replaced entry keeps its key: the new value is stored under it.
                if (reason != EvictionReason.Replaced)
                    _keys.TryRemove(evictedKey.ToString()!, out _);
            });
        _keys[key] = 0;
        _memoryCache.Set(key, value, options);
        return Task.CompletedTask;
    }

    public Task RemoveAsync(string key, CancellationToken cancellationToken = default)
    {
        _memoryCache.Remove(key);
        _keys.TryRemove(key, out _);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Removes every entry whose key starts with prefix and names the database dbName, so one
    /// database's change leaves the other databases' entries in place. An empty dbName removes
    /// the prefix's entries of all databases.
    /// </summary>
    public Task RemoveByPrefixAsync(string prefix, string dbName, CancellationToken ct = default)
    {
        foreach (var key in _keys.Keys)
        {
            if (key.StartsWith(prefix, StringComparison.Ordinal)
                && (dbName.IsEmpty() || key.Contains(dbName, StringComparison.OrdinalIgnoreCase)))
            {
                _memoryCache.Remove(key);
                _keys.TryRemove(key, out _);
            }
        }
        return Task.CompletedTask;
    }
}
