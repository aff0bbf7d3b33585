/*
 * Stores and queries web session rows in the table named by WebSessionSql.Table, sending every
 * write through the write context and every read through the connection context. Inserts open a
 * session with both request times taken from the database clock and the row marked active. Later
 * calls refresh LastRqTime and Token, switch IsActive, or delete rows by session, by database name
 * or by token login. Reads keep only sessions touched within a given number of minutes, and rows
 * with LoginByToken = 1 pass that age check regardless. UpdateBulk collapses a batch of login-info
 * records to one per session, then pushes them in chunks through a temp table.
 */
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Extended;
using System.Data;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Extended;
internal sealed class WebSessionRepository(IConnectionContext connectionContext, IWebSessionWriteContext writeContext)
    : IWebASessionRepository
{
    private IConnectionContext _connectionContext = connectionContext;
    private IWebSessionWriteContext _writeContext = writeContext;

    /// <summary>
    /// Every statement interpolates this name, so all methods act on the same table.
    /// </summary>
    private static string Table => WebSessionSql.Table;

    #region Write Operations

    /// <summary>
    /// Returns the affected row count; the columns not written as literals are bound by name from
    /// the entity's properties.
    /// </summary>
    public async Task<int> InsertAsync(WebSession entity)
    {
        string sql = $@"INSERT INTO {Table}(
   SessionId,
   UserCode,
   UserName,
   FirstRqTime,
   LastRqTime,
   IsActive,
   ClinetIp,
   Token,
   DbName,
   DeviceName,
   CompanyName,
   LsSerial,
   LoginByToken,
   IsAdminUsr)
VALUES(
   @SessionId,
   @UserCode,
   @UserName,
   GETDATE(),
   GETDATE(),
   1,
   @ClinetIp,
   @Token,
   @DbName,
   @DeviceName,
   @CompanyName,
   @LsSerial,
   @LoginByToken,
   @IsAdminUsr)";

        return await _writeContext.ExecuteAsync(sql, entity);
    }

    /// <summary>
    /// An activeModule of 0 keeps the stored UserPosts through the CASE, while 3 would store 3. The
    /// row is also set back to active even if it had been deactivated.
    /// </summary>
    public async Task UpdateAsync(string token, string sessionId, int activeModule = 0)
    {
        string sql = $@"UPDATE {Table}
SET LastRqTime = GETDATE(),
    Token = @Token,
    IsActive = 1,
    UserPosts = CASE
                    WHEN @ActiveModule <> 0 THEN @ActiveModule
                    ELSE UserPosts
                END
WHERE SessionId = @SessionId";

        await _writeContext.ExecuteAsync(sql, new { SessionId = sessionId, Token = token, ActiveModule = activeModule });
    }

    public async Task UpdateBulk(List<TGn_LoginInfo> updates)
    {
        // The caller's list is cleared on every path past this check, so the batch is consumed by
        // the call.
        if (updates == null || updates.Count == 0)
            return;

        // --- Get latest record per SessionId ---
        var latestPerSession = updates
            .Where(x => x?.SessionId != null)
            .GroupBy(x => x.SessionId!)
            .Select(g => g.OrderByDescending(x => x.LastRqTime).First())
            .ToList();

        // Reached when every record had a null SessionId; nothing is written, but the list is
        // still emptied.
        if (latestPerSession.Count == 0)
        {
            updates.Clear();
            return;
        }

        // Only one record per session reaches the temp table, whose SessionId is its primary key,
        // so a duplicate would break the bulk copy. For session A at 10:00 and 10:05, only the
        // 10:05 record is kept.
        await UpdateBulkCore(latestPerSession);
        updates.Clear();
    }

    // ==================== CORE BULK ====================
    private async Task UpdateBulkCore(List<TGn_LoginInfo> items)
    {
        // With 1,201 sessions this gives chunks of 500, 500 and 201, and each chunk runs on its
        // own connection with its own temp table.
        const int chunkSize = 500;

        for (int i = 0; i < items.Count; i += chunkSize)
        {
            var chunk = items.Skip(i).Take(chunkSize).ToList();
            await UpdateBulkChunk(chunk);
        }
    }

    private async Task UpdateBulkChunk(List<TGn_LoginInfo> chunk)
    {
        if (chunk.Count == 0)
            return;

        // Columns are added in the same order as the columns of #SessionUpdates created below.
        var table = new DataTable();
        table.Columns.Add("SessionId", typeof(string));
        table.Columns.Add("LastRqTime", typeof(DateTime));
        table.Columns.Add("Token", typeof(string));
        table.Columns.Add("UserPosts", typeof(string));

        foreach (var item in chunk)
        {
            // The whole record is serialized and passed through CodeStringDotNet to fill the Token
            // column; ActiveModule is stored as its integer text to fit VARCHAR(50).
            var jsonElement = JsonSerializer.Serialize(item);

            table.Rows.Add(
                item.SessionId,
                item.LastRqTime,
                jsonElement.CodeStringDotNet(),
                ((int)item.ActiveModule).ToString()
            );
        }

        // Any #SessionUpdates left on the connection is dropped first, so CREATE TABLE does not
        // fail on an existing name.
        const string createTempSql = @"IF OBJECT_ID('tempdb..#SessionUpdates') IS NOT NULL DROP TABLE #SessionUpdates;
CREATE TABLE #SessionUpdates
(
    SessionId CHAR(32) COLLATE SQL_Latin1_General_CP1_CI_AS PRIMARY KEY,
    LastRqTime DATETIME,
    Token NVARCHAR(MAX),
    UserPosts VARCHAR(50)
);";

        // Only LastRqTime and IsActive are copied, and rows already inactive are excluded, so a
        // bulk refresh never reactivates a deactivated session.
        string updateSql = $@"UPDATE S
SET
    S.LastRqTime = U.LastRqTime,
    S.IsActive = 1
FROM {Table} S WITH (ROWLOCK)
JOIN #SessionUpdates U ON S.SessionId = U.SessionId
WHERE S.IsActive = 1";

        // The temp table only exists on one connection, so creation, bulk copy and update must all
        // happen inside this single call.
        await _writeContext.BulkUpdateWithTempTableAsync(
            table,
            createTempSql,
            updateSql
        );
    }

    /// <summary>
    /// Keeps the row but marks it inactive, stamping the time of deactivation into LastRqTime.
    /// </summary>
    public async Task DeactiveWebSessionAsync(string sessionId)
    {
        string sql = $@"UPDATE {Table}
SET LastRqTime = GETDATE(),
    IsActive = 0
WHERE SessionId = @SessionId";

        await _writeContext.ExecuteAsync(sql, new { SessionId = sessionId });
    }

    /// <summary>
    /// An expireTime of 30 keeps rows whose LastRqTime is at most 30 minutes old, and 0 or less
    /// turns the age check off. databaseName only takes effect when userCode is given. With neither
    /// userCode nor sessionId, the first matching row of any session is returned.
    /// </summary>
    public async Task<WebSessionDto?> GetAsync(int expireTime, string databaseName, int? userCode = null, string? sessionId = null)
    {
        string sql = $@"SELECT
   SessionId,
   Token,
   FirstRequestTime = FirstRqTime,
   LastRequestTime = LastRqTime,
   IsLoginByToken = ISNULL(LoginByToken,0)
FROM {Table} WITH(NOLOCK)
WHERE 1=1
AND (
   {(expireTime > 0 ? $"DATEDIFF(MINUTE,LastRqTime,GETDATE()) <= {expireTime}" : "1=1")}
   OR ISNULL(LoginByToken,0) = 1
)
{(userCode.HasValue ? $"AND UserCode = {userCode} AND DbName = @DatabaseName" : "")}
{(sessionId != null ? "AND SessionId = @SessionId" : "")}";

        return await _connectionContext.QueryFirstOrDefaultAsync<WebSessionDto>(sql, new { DatabaseName = databaseName, SessionId = sessionId });
    }

    /// <summary>
    /// Unlike DeactiveWebSessionAsync, this only flips IsActive and leaves LastRqTime unchanged.
    /// </summary>
    public async Task ChangeActiveAsync(bool isActive, string sessionId)
    {
        string sql = $@"
            UPDATE {Table}
               SET IsActive = @IsActive
             WHERE SessionId = @SessionId
        ";

        await _writeContext.ExecuteAsync(sql, new { SessionId = sessionId, IsActive = isActive });
    }

    public async Task DeleteAsync(string sessionId)
    {
        string sql = $@"DELETE {Table}
 WHERE SessionId = @SessionId";

        await _writeContext.ExecuteAsync(sql, new { SessionId = sessionId });
    }

    /// <summary>
    /// Removes every session of that database, whatever its user or active state.
    /// </summary>
    public async Task DeleteAllAsync(string dbName)
    {
        string sql = $@"DELETE {Table}
 WHERE DbName = @DbName";

        await _writeContext.ExecuteAsync(sql, new { DbName = dbName });
    }
    #endregion

    #region Read Operations
    public async Task<int> GetCountAsync()
    {
        // Counts only rows that carry an LsSerial.
        string sql = $@"SELECT COUNT(*) FROM {Table} WITH (NOLOCK) WHERE LsSerial is not null";
        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }
    public async Task<int> GetCountByLockSerialAsync()
    {
        // Counts distinct serials, so three rows with serials X, X and Y give 2.
        string sql = $@"SELECT COUNT(distinct LsSerial) FROM {Table} WITH (NOLOCK) WHERE LsSerial is not null";
        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }
    /// <summary>
    /// Gives 0 when the session has no row.
    /// </summary>
    public async Task<int> GetCountBySessionAsync(string sessionId)
    {
        string sql = $@"SELECT COUNT(*) FROM {Table} WITH (NOLOCK) WHERE SessionId = @SessionId";
        return await _connectionContext.ExecuteScalarAsync<int>(sql, new { SessionId = sessionId });
    }

    public async Task<UserCodeDbNameDto?> GetUserInfoBySessionAsync(string sessionId)
    {
        string sql = @$"SELECT UserCode
          ,DbName
     FROM {Table} WITH (NOLOCK)
     WHERE SessionId = @SessionId";
        return await _connectionContext.QuerySingleOrDefaultAsync<UserCodeDbNameDto>(sql, new { SessionId = sessionId });
    }
    /// <summary>
    /// With deleteAllUser false only the given session is removed. With true, the OR also removes
    /// every row of dbName. Returns the number of rows deleted.
    /// </summary>
    public async Task<int> DeleteBySessionAndDbNameAsync(string sessionId,
        string dbName,
        bool deleteAllUser = false
        )
    {
        var sql = @$" DELETE {Table}
                WHERE
                    SessionId = @SessionId
                    " + (
                         deleteAllUser ? @" OR DbName = @DbName" : ""
                        ) + @"";

        return await _writeContext.ExecuteAsync(sql, new { SessionId = sessionId, DbName = dbName });
    }

    public async Task<int> DeleteBySessionsAndDbNameAsync(
        List<string>? sessionId,
        string dbName,
        bool deleteAllUser = false
    )
    {
        var conditions = new List<string>();

        // A null or empty list adds no session condition rather than producing an empty IN list.
        if (sessionId?.Any() == true)
        {
            conditions.Add("SessionId IN @SessionId");
        }

        if (deleteAllUser)
        {
            conditions.Add("DbName = @DbName");
        }

        // With no session ids and deleteAllUser false, nothing is deleted and 0 is returned
        // without a database call.
        if (!conditions.Any())
            return 0;

        var sql = $@"
        DELETE FROM {Table}
        WHERE {string.Join(" OR ", conditions)}; ";

        // Dapper expands the SessionId list into the IN list, and the conditions are joined with
        // OR.
        return await _writeContext.ExecuteAsync(sql, new
        {
            SessionId = sessionId,
            DbName = dbName
        });
    }


    /// <summary>
    /// The database name is "G" plus the lock serial, so lockSerial 1234 queries G1234, and
    /// LockSerial is read back as DbName with its 'G' characters removed. Token logins and Eshop
    /// devices are left out, and a null DeviceName is shown as 'Api'. sessionIdExpireTime of 0 or
    /// less disables the age check, and an empty username lists all users.
    /// </summary>
    public async Task<IEnumerable<OnlineUserModel>> GetCloudOnlineUserListAsync(
string lockSerial,
string username = "",
int sessionIdExpireTime = 60)
    {
        var sql = @$"SELECT SessionId,
UserName,
UserCode,
DbName,
LoginDateTime = FirstRqTime,
DeviceName = ISNULL(DeviceName,'Api'),
LockSerial = REPLACE(DbName, 'G', ''),
CompanyName FROM {Table} WITH(NOLOCK) WHERE IsActive = 1
AND ISNULL(LoginByToken,0) <> 1
AND (@SessionIdExpireTime <= 0
     OR DATEDIFF(MINUTE, LastRqTime, GETDATE()) <= @SessionIdExpireTime)
AND ISNULL(DeviceName,'') <> 'Eshop'
AND DbName = @DbName AND ( @UserName IS NULL
OR @UserName = ''
OR UserName = @UserName )";

        var parameters = new
        {
            SessionIdExpireTime = sessionIdExpireTime,
            DbName = $"G{lockSerial}",
            UserName = username
        };

        return await _connectionContext.QueryAsync<OnlineUserModel>(sql, parameters);
    }

    /// <summary>
    /// Finds the token-login session of the user in that database with no age check; the scalar
    /// result is the first row's SessionId, or null when none match.
    /// </summary>
    public async Task<string?> GetSessionIdByAccessKey(int userCode, string databaseName)
    {
        string sql = $@"SELECT SessionId
FROM {Table} WITH(NOLOCK)
WHERE ISNULL(LoginByToken,0) = 1
AND UserCode = {userCode}
AND DbName = @DatabaseName";

        return await _connectionContext.ExecuteScalarAsync<string>(sql, new { DatabaseName = databaseName });
    }

    /// <summary>
    /// Deletes only that user's token-login sessions in the database, leaving ordinary logins in
    /// place.
    /// </summary>
    public async Task DeleteUserAccessKeySessionAsync(int userCode, string databaseName)
    {
        string sql = $@"DELETE {Table}
WHERE ISNULL(LoginByToken,0) = 1
   AND UserCode = {userCode}
   AND DbName = @DatabaseName";

        await _writeContext.ExecuteAsync(sql, new { DatabaseName = databaseName });
    }

    /// <summary>
    /// With a null sessionId every row can match, and the first row that comes back is returned.
    /// </summary>
    public async Task<TokenModel> GetLoginInfo(string? sessionId, int SessionIdExpireTime)
    {
        string sql = @$"
                SELECT Token,LastRqTime,IsLoginByToken = LoginByToken
                  FROM {Table} WITH(NOLOCK)
                 WHERE (@SessionId IS NULL OR SessionId = @SessionId)
                   AND (
                        { (SessionIdExpireTime > 0 ? " DATEDIFF(MINUTE,LastRqTime,GETDATE()) <= " + SessionIdExpireTime.ToString() : "1=1") }
                        OR LoginByToken =1
                       )
        ";

        return await _connectionContext.QueryFirstOrDefaultAsync<TokenModel>(sql, new
        {
            SessionId = sessionId
        });
    }
    /// <summary>
    /// Uses the same filter as GetLoginInfo but returns every matching row, adding SessionId so the
    /// rows can be told apart.
    /// </summary>
    public async Task<List<TokenModel>?> GetLoginInfoList(string? sessionId, int SessionIdExpireTime)
    {
        string sql = @$"
                SELECT SessionId,Token,LastRqTime,IsLoginByToken = LoginByToken
                  FROM {Table} WITH(NOLOCK)
                 WHERE (@SessionId IS NULL OR SessionId = @SessionId)
                   AND (
                        { (SessionIdExpireTime > 0 ? " DATEDIFF(MINUTE,LastRqTime,GETDATE()) <= " + SessionIdExpireTime.ToString() : "1=1") }
                        OR LoginByToken =1
                       )
        ";

        return (await _connectionContext.QueryAsync<TokenModel>(sql, new
        {
            SessionId = sessionId
        }))?.ToList();
    }
    #endregion
}
