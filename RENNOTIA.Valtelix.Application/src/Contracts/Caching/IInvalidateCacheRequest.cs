/*
 * Lets a request list the cache keys it wants removed.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.Caching;

public interface IInvalidateCacheRequest
{
    IEnumerable<string> CacheKeysToInvalidate();
}
