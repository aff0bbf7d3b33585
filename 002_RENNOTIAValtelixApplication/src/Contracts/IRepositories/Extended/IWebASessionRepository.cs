using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Extended;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended
{
  public interface IWebASessionRepository
  {
    Task<int> InsertAsync(WebSession entity);
    Task DeactiveWebSessionAsync(string sessionId);
    /// <summary>
    /// expireTime and databaseName are required; userCode and sessionId are optional.
    /// </summary>
    Task<WebSessionDto> GetAsync(int expireTime, string databaseName, int? userCode = null, string sessionId = null);
    Task ChangeActiveAsync(bool isActive, string sessionId);
    Task DeleteAsync(string sessionId);
    Task DeleteAllAsync(string dbName);
    /// <summary>
    /// activeModule defaults to 0 when it is omitted.
    /// </summary>
    Task UpdateAsync(string newToken, string sessionId, int activeModule = 0);
    Task UpdateBulk(List<TGn_LoginInfo> updates);
    Task<int> GetCountAsync();
    Task<int> GetCountByLockSerialAsync();
    Task<int> GetCountBySessionAsync(string sessionId);
    Task<UserCodeDbNameDto> GetUserInfoBySessionAsync(string sessionId);
    /// <summary>
    /// deleteAllUser defaults to false, and both delete variants return an int.
    /// </summary>
    Task<int> DeleteBySessionAndDbNameAsync(string sessionId, string dbName, bool deleteAllUser = false);
    Task<int> DeleteBySessionsAndDbNameAsync(List<string> sessionId, string dbName, bool deleteAllUser = false);
    /// <summary>
    /// username and sessionIdExpireTime default to "" and 60 when they are omitted.
    /// </summary>
    Task<IEnumerable<OnlineUserModel>> GetCloudOnlineUserListAsync(string lockSerial, string username = "", int sessionIdExpireTime = 60);
    Task<string> GetSessionIdByAccessKey(int userCode, string databaseName);
    Task DeleteUserAccessKeySessionAsync(int userCode, string databaseName);
    /// <summary>
    /// The single lookup returns a nullable TokenModel, so callers must handle null; the list
    /// variant takes the same inputs.
    /// </summary>
    Task<TokenModel?> GetLoginInfo(string sessionId, int SessionIdExpireTime);
    Task<List<TokenModel>> GetLoginInfoList(string sessionId, int SessionIdExpireTime);
  }
}
