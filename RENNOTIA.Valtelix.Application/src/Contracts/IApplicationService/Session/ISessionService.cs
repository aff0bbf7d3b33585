/*
 * Typed get and set of values by string key.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Session;

public interface ISessionService
{
    void Set<T>(string key, T value);
    T Get<T>(string key);
}
