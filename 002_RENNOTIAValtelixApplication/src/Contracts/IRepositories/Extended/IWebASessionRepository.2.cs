using RENNOTIA.Valtelix.Application.DTOs.Extended;

using DbSession = RENNOTIA.Valtelix.Domain.Entities.Extended.WebSession;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;

/// <summary>
/// Repository contract for web session rows, which are keyed by session id and scoped by database
/// name.
/// </summary>
public interface IWebASessionRepository
{
    Task<int> InsertAsync(DbSession entity);

    Task DeactiveWebSessionAsync(string sessionId);

    /// <summary>
    /// Either userCode or sessionId may narrow the lookup, and expireTime is passed on every call.
    /// </summary>
    Task<WebSessionDto?> GetAsync(int expireTime, string databaseName, int? userCode = null, string? sessionId = null);

    Task ChangeActiveAsync(bool isActive, string sessionId);

    Task DeleteAsync(string sessionId);

    Task DeleteAllAsync(string dbName);

    /// <summary>
    /// activeModule defaults to 0 whenever the caller updates only the token.
    /// </summary>
    Task UpdateAsync(string newToken, string sessionId, int activeModule = 0);

    Task UpdateBulk(List<Models.TGn_LoginInfo> updates);

    Task<int> GetCountAsync();

    Task<int> GetCountByLockSerialAsync();

    Task<int> GetCountBySessionAsync(string sessionId);

    Task<DTOs.WebSession.UserCodeDbNameDto?> GetUserInfoBySessionAsync(string sessionId);

    /// <summary>
    /// With deleteAllUser left false the delete is narrower, and the int result is the number of
    /// affected rows.
    /// </summary>
    Task<int> DeleteBySessionAndDbNameAsync(string sessionId, string dbName, bool deleteAllUser = false);

    Task<int> DeleteBySessionsAndDbNameAsync(List<string> sessionId, string dbName, bool deleteAllUser = false);

    /// <summary>
    /// sessionIdExpireTime defaults to 60 here, but GetLoginInfo and GetLoginInfoList have no
    /// default and need it every time.
    /// </summary>
    Task<IEnumerable<Models.OnlineUserModel>> GetCloudOnlineUserListAsync(string lockSerial, string username = "", int sessionIdExpireTime = 60);

    Task<string?> GetSessionIdByAccessKey(int userCode, string databaseName);

    Task DeleteUserAccessKeySessionAsync(int userCode, string databaseName);

    Task<Models.TokenModel?> GetLoginInfo(string sessionId, int SessionIdExpireTime);
    Task<List<Models.TokenModel>?> GetLoginInfoList(string sessionId, int SessionIdExpireTime);
}
