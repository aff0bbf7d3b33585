/*
 * Declares asynchronous operations over web sessions: inserting a WebSession, updating a session's
 * token, active state or module, counting sessions, and deleting them by session id, database name
 * or user code.
 */
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Extended;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended
{
  public partial interface IWebASessionRepository
  {
    Task<int> InsertAsync(WebSession entity);
    Task DeactiveWebSessionAsync(string sessionId);
    Task ChangeActiveAsync(bool isActive, string sessionId);
    Task DeleteAsync(string sessionId);
    Task DeleteAllAsync(string dbName);
    /// <summary>
    /// activeModule defaults to 0 when it is omitted.
    /// </summary>
    Task UpdateAsync(string newToken, string sessionId, int activeModule = 0);
    /// <summary>
    /// Takes a list of TGn_LoginInfo items rather than WebSession entities, unlike InsertAsync.
    /// </summary>
    Task UpdateBulk(List<TGn_LoginInfo> updates);
    Task<int> GetCountAsync();
    Task<int> GetCountByLockSerialAsync();
    Task<int> GetCountBySessionAsync(string sessionId);
    /// <summary>
    /// deleteAllUser defaults to false, and both delete variants return an int.
    /// </summary>
    Task<int> DeleteBySessionAndDbNameAsync(string sessionId, string dbName, bool deleteAllUser = false);
    /// <summary>
    /// Takes a list of session ids that share one database name, unlike the single-id variant
    /// above.
    /// </summary>
    Task<int> DeleteBySessionsAndDbNameAsync(List<string> sessionId, string dbName, bool deleteAllUser = false);
    Task DeleteUserAccessKeySessionAsync(int userCode, string databaseName);
  }
}
