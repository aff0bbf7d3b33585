/*
 * Lets a request say whether a cached result should be skipped.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.Caching;

public interface IForceRefresh
{
    bool BypassCache { get; }
}
