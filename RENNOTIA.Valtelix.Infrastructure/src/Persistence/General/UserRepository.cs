/*
 * Persists user accounts in LUsers and their role links in Gn_RolsUsers, using Dapper over the
 * connection context inherited from GenericRepository. Insert and update write the user row and
 * keep IsRabetGheyas set on no other user when the saved user has it. They then add that user's
 * role links, and update first clears the old ones. Reads share the GetSql builder, which adds
 * optional filters and, for a logged-in non-admin user with a branch, limits results to users
 * linked to that branch in Gn_ShobehUsers. Methods taking a database name address that database's
 * tables through DatabasePrefix.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class UserRepository(IConnectionContext connectionContext,
                         ITokenHelper tokenHelper,
                         ITranslate translate) :
                       GenericRepository(connectionContext),
                       IUserRepository
{
    /// <summary>
    /// _tokenHelper.LoginInfo is read by GetSql for branch scoping and by InsertLogAsync for the
    /// acting user's code; _translate supplies the log's section label.
    /// </summary>
    readonly ITokenHelper _tokenHelper = tokenHelper;
    readonly ITranslate _translate = translate;

    public async Task InsertAsync(User entity)
    {
        // When entity.Code is zero or negative, the batch picks MAX(UserCode)+1, or 1 on an empty
        // table; a positive Code is inserted as given. PicThumb is bound only when non-empty,
        // otherwise the column gets NULL.
        var sql = $@"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(UserCode),0)+1 FROM LUsers)" : "")}
INSERT INTO LUsers (
   UserCode,
   UserName,
   PassWord,
   Reg_DateM,
   Tozihat,
   IsAdminUser,
   IsActiveUser,
   UserTelNo,
   CodeTarafH,
   UserEmail,
   UserMobile,
   FourceChangePass,
   IsRabetGheyas,
   PicThumb,
   WebUserId) 
VALUES(
   @Code,
   @Name,
   @PassWord,
   @RegDate,
   @Summary,
   @IsAdmin,
   @IsActive,
   @Tel,
   @CorrespondentCode,
   @Email ,
   @MobileNo,
   @ForceChangePass,
   @IsGheyasInterface,
   {(entity.PicThumb.IsNotEmpty() ? "@PicThumb" : "NULL")},
   @WebUserId)";

        // Output writes @Code back into entity.Code, so the flag reset and role inserts below use
        // the generated code.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

        // Saving a user with IsGheyasInterface clears IsRabetGheyas on every other user, so this
        // user is left as the only one holding it.
        if (entity.IsGheyasInterface)
        {
            sql = $"UPDATE LUsers SET IsRabetGheyas = 0 WHERE UserCode <> {entity.Code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        // Roles are added with one INSERT per role; a null Roles leaves the new user with no role
        // links.
        if (entity.Roles is not null)
            foreach (var m in entity.Roles)
                await InsertRoleAsync(m.RoleCode, entity.Code);
    }

    public async Task UpdateAsync(User entity)
    {
        // Every listed column is overwritten from the entity, including PassWord, so callers must
        // supply all current values. PicThumb becomes NULL when the entity has none.
        var sql = $@"UPDATE LUsers 
SET PicThumb = {(entity.PicThumb.IsNotEmpty() ? "@PicThumb" : "NULL")},
   PassWord = @PassWord, 
   Tozihat  = @Summary, 
   UserEmail = @Email,
   CodeTarafH = @CorrespondentCode, 
   UserTelNo  = @Tel,
   IsAdminUser = @IsAdmin,
   IsActiveUser = @IsActive,
   UserMobile = @MobileNo,
   FourceChangePass = @ForceChangePass,
   IsRabetGheyas = @IsGheyasInterface, 
   UserName = @Name
WHERE UserCode = @Code ";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

        if (entity.IsGheyasInterface)
        {
            sql = $"UPDATE LUsers SET IsRabetGheyas = 0 WHERE UserCode <> {entity.Code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        // Role links are deleted and then rebuilt, so afterwards they mirror entity.Roles; a null
        // Roles removes them all.
        await DeleteRoleAsync(entity.Code);
        if (entity.Roles is not null)
            foreach (var m in entity.Roles)
                await InsertRoleAsync(m.RoleCode, entity.Code);
    }

    public async Task UpdateSignAsync(int code, byte[] sign)
    {
        // A null or empty array stores NULL; GetSql's HasSign treats NULL and zero-length alike as
        // absent.
        var sql = $@"UPDATE LUsers SET UserSign = {(sign is null || sign.Length < 1 ? "NULL" : "@Sign")} WHERE UserCode = {code}";

        await _connectionContext.ExecuteAsync(sql, new { sign });
    }

    public async Task UpdatePicThumbAsync(int code, byte[] picThumb)
    {
        // Same NULL rule as UpdateSignAsync, applied to the thumbnail column.
        var sql = $@"UPDATE LUsers SET PicThumb = {(picThumb is null || picThumb.Length < 1 ? "NULL" : "@PicThumb")} WHERE UserCode = {code}";

        await _connectionContext.ExecuteAsync(sql, new { picThumb });
    }

    public async Task UpdatePasswordAsync(int code, string password, string databaseName = "")
    {
        // Setting a password also clears FourceChangePass, ending any forced change for the user.
        var sql = $@"UPDATE {DatabasePrefix(databaseName)}LUsers SET Password = @Password, FourceChangePass = 0 WHERE UserCode = {code}";

        await _connectionContext.ExecuteAsync(sql, new { password });
    }

    public async Task UpdateWebUserIdAsync(int code, long webUserId, string databaseName = "")
    {
        var sql = $"UPDATE {DatabasePrefix(databaseName)}LUsers SET WebUserId = {webUserId} WHERE UserCode = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdateAccessKeyAsync(int code)
    {
        // NEWID() gives the user a fresh GUID, so an earlier key no longer finds this user through
        // GetByAccessKeyAsync.
        var sql = $@"UPDATE LUsers
SET AccessKey = NEWID()
WHERE UserCode = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteAsync(int code)
    {
        // The seven tables keyed by the user's code are cleared before the LUsers row itself, all
        // in one batch.
        string sql = $@"DELETE Gn_AlarmSeen WHERE CodeUser = {code}
DELETE Gn_ShobehUsers WHERE CodeUser = {code}
DELETE Gn_RolsUsers WHERE CodeUser = {code}
DELETE An_linkUserAnbar WHERE UserCode = {code}
DELETE Trs_SandoghUsers WHERE CodeUser = {code}
DELETE Khz_TankhahUser WHERE CodeUser = {code}
DELETE Th_LinkTarafHGroupsUser WHERE CodeUser = {code}
DELETE LUsers WHERE UserCode = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns null when no row matches; otherwise Roles is filled by a second query against the
    /// same database. Passing a code, name or mobile makes GetSql drop its Active-state filter, but
    /// branch scoping still applies.
    /// </summary>
    public async Task<UserDto> GetAsync(int? code, string name = null, string mobileNo = null, bool loadPicThumb = false, string databaseName = "")
    {
        var sql = GetSql(code, name, mobileNo, loadPicThumb: loadPicThumb, databaseName: databaseName);

        var result = await _connectionContext.QueryFirstOrDefaultAsync<UserDto>(sql, new { name, mobileNo });

        if (result is not null)
            result.Roles = await GetRolesAsync(result.Code, databaseName);

        return result;
    }

    public async Task<UserLiteDto> GetByPasswordAsync(string userName, string password, bool checkByUserName, string databaseName)
    {
        // With checkByUserName true the value must equal UserName. With false it is matched
        // against UserMobile or UserEmail, and State 3 rows are excluded. Only active users whose
        // stored Password equals the given value match, and the result is null when none do.
        var sql = $@"SELECT 
   Code = UserCode,
   Password = Password,
   Name = UserName,
   IsAdmin = IsAdminUser,
   IsConnective = IsRabetGheyas,
   CorrespondentCode = CodeTarafH,
   MobileNo = UserMobile,
   Email = UserEmail,
   ForceChangePass = FourceChangePass,
   WebUserId = WebUserId
FROM {DatabasePrefix(databaseName)}LUsers 
WHERE PassWord = @Password
   AND IsActiveUser = 1
   {(checkByUserName ? " AND UserName = @Username " : " AND (UserMobile = @UserName OR UserEmail = @UserName)")}
   {(checkByUserName ? "" : " AND State <> 3 ")}";

        return await _connectionContext.QueryFirstOrDefaultAsync<UserLiteDto>(sql, new { userName, password });
    }

    public async Task<UserLiteDto> GetByAccessKeyAsync(string accessKey, string databaseName)
    {
        // Only active users match. Unlike GetByPasswordAsync, IsConnective is not selected and
        // stays at its default.
        var sql = @"SELECT 
   Code = UserCode,
   Password = Password,
   Name = UserName,
   IsAdmin = IsAdminUser,
   CorrespondentCode = CodeTarafH,
   MobileNo = UserMobile,
   Email = UserEmail,
   ForceChangePass = FourceChangePass,
   WebUserId = WebUserId
FROM " + DatabasePrefix(databaseName) + @"LUsers 
WHERE AccessKey = @AccessKey
   AND IsActiveUser = 1";

        return await _connectionContext.QueryFirstOrDefaultAsync<UserLiteDto>(sql, new { accessKey });
    }

    public async Task<UserLiteDto> GetByPortalKeyAsync(int webUserId, string databaseName)
    {
        // Looks up an active user by WebUserId, with the same columns as GetByAccessKeyAsync.
        var sql = @"SELECT 
   Code = UserCode,
   Password = Password,
   Name = UserName,
   IsAdmin = IsAdminUser,
   CorrespondentCode = CodeTarafH,
   MobileNo = UserMobile,
   Email = UserEmail,
   ForceChangePass = FourceChangePass,
   WebUserId = WebUserId
FROM " + DatabasePrefix(databaseName) + @"LUsers 
WHERE WebUserId = @WebUserId
   AND IsActiveUser = 1";

        return await _connectionContext.QueryFirstOrDefaultAsync<UserLiteDto>(sql, new { webUserId });
    }

    public async Task<UserDto> GetSystemAdminAsync()
    {
        // Returns the first user in State 3, the state that mobile/email logins and
        // HasConnectiveUserAsync leave out, or null when there is none.
        var sql = @"SELECT 
   Code = UserCode,
   Name = UserName
FROM LUsers
WHERE State = 3 ";

        return await _connectionContext.QueryFirstOrDefaultAsync<UserDto>(sql);
    }

    public async Task<int> GetCountAsync()
    {
        var sql = "SELECT COUNT(*) FROM LUsers";

        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }

    public async Task<UserDto> GetCloudFirstUserAsync(string databaseName)
    {
        // Picks the earliest-registered user whose UserName equals UserMobile, compared
        // case-insensitively under Arabic_CI_AS, and whose WebUserId is non-zero.
        var sql = @"SELECT TOP 1
   MobileNo = UserMobile,
   Email= UserEmail,
   WebUserId
FROM " + DatabasePrefix(databaseName) + @"LUsers 
WHERE UserName COLLATE Arabic_CI_AS = UserMobile COLLATE Arabic_CI_AS
   AND ISNULL(WebUserId,0) != 0
ORDER BY Reg_DateM ";

        return await _connectionContext.QueryFirstOrDefaultAsync<UserDto>(sql);
    }

    public async Task<IEnumerable<CodeNameModel>> GetRolesAsync(int code, string databaseName = "")
    {
        // Link rows are joined to Gn_Rols for names, and both tables use the caller's database
        // prefix.
        var sql = $@"SELECT 
   T2.Name,
   Code = T1.CodeRols
FROM {DatabasePrefix(databaseName)}Gn_RolsUsers T1
INNER JOIN {DatabasePrefix(databaseName)}Gn_Rols T2 ON T2.Code = T1.CodeRols
WHERE T1.CodeUser = {code}";

        return await _connectionContext.QueryAsync<CodeNameModel>(sql);
    }

    public async Task<ResultSet<UserDto>> GetAllAsync(string name, string mobileNo, bool? isActive = null, string databaseName = null, string filter = null, string sort = null, int pageNo = -1)
    {
        // The sort defaults to Code. isActive true adds IsActiveUser = 1, while false or null
        // applies no active filter.
        sort ??= "Code";
        var sql = GetSql(name: name, mobileNo: mobileNo, isActive: isActive, databaseName: databaseName);

        return await base.GetAllAsync<UserDto>(sql, filter, pageNo, sort, param: new { name, mobileNo });
    }

    public async Task<ResultSet<CodeNameModel>> GetAllInBranchAsync(long branchCode)
    {
        // Lists users linked to branchCode in Gn_ShobehUsers, without GetSql's login-based branch
        // restriction.
        var sql = $@"SELECT 
   Code = UserCode,
   Name = UserName
FROM LUsers
WHERE UserCode IN(SELECT CodeUser FROM Gn_ShobehUsers WHERE CodeShobeh = {branchCode})";

        return await base.GetAllAsync<CodeNameModel>(sql);
    }

    public async Task<ResultSet<UserItemDto>> GetItemsAsync(string search = null, string selectedCode = null, int pageNo = 1)
    {
        // Base helpers build the sort from selectedCode and the filter from search over the Name
        // and Code columns. They are applied to an unfiltered GetSql query, which still carries
        // the Active-state and branch conditions.
        var orderBy = GetSortCombo(selectedCode, "Name", "Code");
        var filters = GetFilterCombo(search, "Code", "Name");

        var sql = GetSql();

        return await base.GetAllAsync<UserItemDto>(sql, filters, pageNo, orderBy);
    }

    public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
    {
        // True when at least one user is linked to the correspondent code.
        var sql = $"SELECT COUNT(*) FROM LUsers WHERE CodeTarafH = {correspondentCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasConnectiveUserAsync(string databaseName = "")
    {
        // Counts active users holding IsRabetGheyas, ignoring State 3 rows; true when at least one
        // exists.
        var sql = $@"SELECT COUNT(*) FROM {DatabasePrefix(databaseName)}LUsers 
WHERE IsRabetGheyas=1 
   AND IsActiveUser = 1
   AND State <> 3";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasLinkRoleAsync(long userRoleCode)
    {
        var sql = $"SELECT COUNT(*) FROM Gn_RolsUsers WHERE CodeRols = {userRoleCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> IsPasswordCorrectasync(int code, string password, string databaseName = "")
    {
        // True only when the stored Password equals the given value for this code; a missing user
        // also gives false.
        var sql = $@"SELECT COUNT(*) FROM {DatabasePrefix(databaseName)}LUsers WHERE Password = @Password AND UserCode = {code}";

        return await _connectionContext.ExecuteScalarAsync<int>(sql, new { password }) > 0;
    }

    public async Task<bool> IsEntityExistsAsync(int code)
    {
        var sql = $"SELECT COUNT(*) FROM LUsers WHERE UserCode = {code}";

        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
    }

    public async Task<bool> IsNameExistsAsync(string userName, int? code = null)
    {
        // When code is given, that user's own row is excluded, so keeping the same name on update
        // is not reported as a duplicate.
        var sql = @"SELECT COUNT(*) 
FROM LUsers 
WHERE UserName = @UserName
" + (code is not null ? $"AND UserCode != {code}" : "");

        return await _connectionContext.ExecuteScalarAsync<int>(sql, new { userName }) > 0;
    }

    public async Task<bool> IsMobileNoExistsAsync(string mobileNo, int? code = null)
    {
        // Same self-exclusion rule as IsNameExistsAsync, applied to UserMobile.
        var sql = @"SELECT COUNT(*) 
FROM LUsers  
WHERE UserMobile = @MobileNo
" + (code is not null ? $"AND UserCode != {code}" : "");

        return await _connectionContext.ExecuteScalarAsync<int>(sql, new { mobileNo }) > 0;
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue, string databaseName = "")
    {
        var loginInfo = _tokenHelper.LoginInfo;
        // With no logged-in user, the log records user code 0; otherwise UserCode is converted
        // with ToInt using -1 as its fallback. The section label is _translate's value for a fixed
        // key.
        await InsertGeneralLogAsync(description, operationName, loginInfo is null ? 0 : loginInfo.UserCode.ToInt(-1), keyValue, "UserCode", _translate.GetValue("کاربران"), databaseName);
    }

    private async Task InsertRoleAsync(long roleCode, int code)
    {
        // Adds one link row with no duplicate check; both save paths call this once per role.
        var sql = $@"INSERT INTO Gn_RolsUsers(
   CodeRols,
   CodeUser)
VALUES(
   {roleCode},
   {code}
)";

        await _connectionContext.ExecuteAsync(sql);
    }

    private async Task DeleteRoleAsync(int code)
    {
        // Removes every role link of the user; UpdateAsync calls it before re-adding roles.
        var sql = $"DELETE Gn_RolsUsers WHERE CodeUser={code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    private string GetSql(int? code = null, string name = null, string mobileNo = null, bool? isActive = null, bool systemAdmin = false, bool loadPicThumb = false, string databaseName = "")
    {
        var loginInfo = _tokenHelper.LoginInfo;

        // WHERE 1=1 lets each optional filter begin with AND. The PicThumb and Sign blobs are
        // loaded only when loadPicThumb is true, while HasPicThumb and HasSign are always
        // computed. The Active-state condition is added only when no code, name or mobile is given
        // and systemAdmin is false.
        string sqlString = $@"SELECT 
   Code = T1.UserCode,
   Name = T1.UserName,
   IsAdmin = T1.IsAdminUser,
   IsActive = IsActiveUser,
   CorrespondentCode = T1.CodeTarafH,
   CorrespondentName = T2.FullNameFamil,
   IsGheyasInterface = T1.IsRabetGheyas,
   MobileNo = UserMobile,
   Email = UserEmail,
   Tel = UserTelNo,
   T1.WebUserId,
   T1.AccessKey,
   ForceChangePass = FourceChangePass,
   RegDate = Reg_DateM,
   HasPicThumb = 
       CASE 
           WHEN T1.PicThumb IS NULL OR DATALENGTH(T1.PicThumb) = 0 THEN 0 
           ELSE 1 
       END,
   HasSign = 
       CASE 
           WHEN T1.UserSign IS NULL OR DATALENGTH(T1.UserSign) = 0 THEN 0 
           ELSE 1 
       END,
   PicThumb = {(loadPicThumb ? "T1.PicThumb" : "NULL")},
   Sign = {(loadPicThumb ? "UserSign" : "NULL")},
   Summary = T1.Tozihat,
   Password = PassWord
FROM {DatabasePrefix(databaseName)}Lusers T1 
LEFT JOIN {DatabasePrefix(databaseName)}TarafHV T2 ON T1.CodeTarafH = T2.Code
WHERE 1=1
{(code.HasValue ? $"AND UserCode={code}" : "")}
{(name.IsNotEmpty() ? "AND UserName = @Name" : "")}
{(mobileNo.IsNotEmpty() ? "AND (T1.UserMobile = @MobileNo OR T1.UserEmail = @MobileNo)" : "")}
{(systemAdmin || code.HasValue || name.IsNotEmpty() || mobileNo.IsNotEmpty() ? "" : $"AND State = {(int)Domain.Enums.User.State.Active}")}
{(isActive.HasValue && isActive.Value ? "AND IsActiveUser = 1" : "")}";

        // A logged-in non-admin user with BranchCode above 0 sees only users linked to that
        // branch. For example, BranchCode 5 appends AND UserCode IN(... CodeShobeh = 5). Admins,
        // calls with no login and BranchCode 0 see all users.
        if (loginInfo is not null && loginInfo.BranchCode > 0 && !loginInfo.IsAdminUser)
            sqlString += $" AND UserCode IN(SELECT CodeUser FROM {DatabasePrefix(databaseName)}Gn_ShobehUsers WHERE CodeShobeh = {loginInfo.BranchCode})";

        return sqlString;
    }

    /// <summary>
    /// Same bracket-quoting prefix as in SmsRepository: "Acc" becomes "[Acc]..", and a name that
    /// IsNotEmpty rejects gives no prefix.
    /// </summary>
    private static string DatabasePrefix(string databaseName) =>
        databaseName.IsNotEmpty() ? "[" + databaseName.Replace("]", "]]") + "].." : "";
}
