/*
 * Declares read-only web session queries keyed by session id, user code and database name, with
 * expiry windows supplied by the caller.
 */
using RENNOTIA.Valtelix.Application.DTOs.Extended;

using DbSession = RENNOTIA.Valtelix.Domain.Entities.Extended.WebSession;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;

public partial interface IWebASessionRepository
{
    Task<WebSessionDto?> GetAsync(int expireTime, string databaseName, int? userCode = null, string? sessionId = null);

    Task<DTOs.WebSession.UserCodeDbNameDto?> GetUserInfoBySessionAsync(string sessionId);

    Task<IEnumerable<Models.OnlineUserModel>> GetCloudOnlineUserListAsync(string lockSerial, string username = "", int sessionIdExpireTime = 60);

    Task<string?> GetSessionIdByAccessKey(int userCode, string databaseName);

    /// <summary>
    /// Both login reads take a session id and expiry; one returns a single nullable token and the
    /// other a nullable list.
    /// </summary>
    Task<Models.TokenModel?> GetLoginInfo(string sessionId, int SessionIdExpireTime);
    Task<List<Models.TokenModel>?> GetLoginInfoList(string sessionId, int SessionIdExpireTime);
}
