/*
 * Manages roles in Gn_Rols and reads permission limits from Gn_RolLimits, joined through
 * Gn_RolsUsers to the roles a user belongs to. The list, limit and form-button reads count only
 * roles with IsWebRol = 1. The dashboard read and both Check methods do not join Gn_Rols. TypeCode
 * separates the kinds of limit, and the shown queries use 3 for form buttons and 4 for dashboard
 * and general access. Both Check methods return true only when no matching limit row exists.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Infrastructure.Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class RoleRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) 
    : GenericRepository(connectionContext), IRoleRepository
{
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task DeleteAsync(long code)
    {
        // Limit rows are removed before the role itself, so no Gn_RolLimits row is left pointing
        // at the deleted code.
        string sql = $"""
            DELETE FROM Gn_RolLimits WHERE CodeRol = {code}
            DELETE FROM Gn_Rols WHERE Code = {code}
            """;

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<IEnumerable<RoleHeaderDto>> GetAllAsync(string search)
    {
        // The LIKE clause is appended only for a non-empty search and binds @Search as a
        // parameter. ISNULL(IsWebRol, 0) treats a NULL flag as a non-web role.
        string sql = """
            SELECT 
               Code,
               Name,
               Summary=Tozihat,
               IsActive
            FROM Gn_Rols 
            WHERE ISNULL(IsWebRol, 0) = 1

            """ + (search.IsNotEmpty() ? "AND Name LIKE N'%' + @Search + N'%' " : "") + 
            """

            ORDER BY Name
            """;

        return await _connectionContext.QueryAsync<RoleHeaderDto>(sql, new { Search = search });
    }

    /// <summary>
    /// Returns every limit of every web role that the user belongs to. A user in two roles can get
    /// the same ItemName and FormName pair twice.
    /// </summary>
    public async Task<IEnumerable<RoleLimitDto>> GetLimitsAsync(int userCode)
    {
        string sql = $"""
            SELECT 
               ItemName, 
               FormName
            FROM Gn_RolLimits T1
            INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
            INNER JOIN Gn_Rols Rs ON Rs.Code = T1.CodeRol
            WHERE ISNULL(Rs.IsWebRol,0) = 1 
               AND T2.CodeUser = {userCode}
            """;

        return await _connectionContext.QueryAsync<RoleLimitDto>(sql);
    }

    /// <summary>
    /// Same query as the overload above, narrowed to a single ItemName.
    /// </summary>
    public async Task<IEnumerable<RoleLimitDto>> GetLimitsAsync(int userCode, string itemName)
    {
        string sql = $"""
            SELECT 
               ItemName, 
               FormName
            FROM Gn_RolLimits T1
            INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
            INNER JOIN Gn_Rols Rs ON Rs.Code = T1.CodeRol
            WHERE ISNULL(Rs.IsWebRol,0) = 1 
               AND T2.CodeUser = {userCode} AND ItemName=@ItemName
            """;

        return await _connectionContext.QueryAsync<RoleLimitDto>(sql, new { ItemName = itemName });
    }

    /// <summary>
    /// Gn_Rols is not joined here, so IsWebRol is not checked for dashboard limits.
    /// </summary>
    public async Task<IEnumerable<RoleLimitDto>> GetDashboardLimitsAsync(int userCode)
    {
        string sql = $"""
            SELECT 
               ItemName, 
               FormName
            FROM Gn_RolLimits T1
            INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
            WHERE TypeCode = 4 
               AND FormName = 'DashboardAccess'
               AND T2.CodeUser = {userCode}
            """;

        return await _connectionContext.QueryAsync<RoleLimitDto>(sql);
    }

    public async Task<IEnumerable<RoleLimitDto>> GetFormButtonLimitsAsync(int userCode)
    {
        string sql = $"""
            SELECT 
               ItemName, 
               FormName
            FROM Gn_RolLimits T1
            INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
            INNER JOIN Gn_Rols Rs ON Rs.Code = T1.CodeRol
            WHERE ISNULL(Rs.IsWebRol,0) = 1 
               AND TypeCode = 3 
               AND T2.CodeUser = {userCode}
            """;

        return await _connectionContext.QueryAsync<RoleLimitDto>(sql);
    }

    /// <summary>
    /// An empty formName falls back to GeneralAccess, and a null or 0 typeCode falls back to 4. For
    /// example, (5, "X") counts rows with TypeCode 4, ItemName X and FormName GeneralAccess for
    /// user 5. A count of 0 returns true.
    /// </summary>
    public async Task<bool> CheckGeneralLimitAsync(int userCode, string key, string? formName = null, int? typeCode = null)
    {
        formName = string.IsNullOrEmpty(formName) ? "GeneralAccess" : formName;
        typeCode = typeCode is null or 0 ? 4 : typeCode;

        string sql = $"""
            SELECT COUNT(*)
            FROM Gn_RolLimits T1
            INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
            WHERE TypeCode = {typeCode}
               AND ItemName = @Key
               AND FormName = @FormName
               AND T2.CodeUser = {userCode}
            """;

        return (await _connectionContext.ExecuteScalarAsync<int>(sql, new { Key = key, FormName = formName })) == 0;
    }

    /// <summary>
    /// A row with ItemName '-1' stands for the whole form, so the method returns true only when the
    /// user has no such row for formId.
    /// </summary>
    public async Task<bool> CheckFormLimitAsync(int userCode, string formId)
    {
        string sql = $"""
            SELECT COUNT(*) 
            FROM Gn_RolLimits T1
            INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
            WHERE T2.CodeUser = {userCode}
               AND T1.FormName = @FormId 
               AND T1.ItemName = '-1' 
            """;

        return (await _connectionContext.ExecuteScalarAsync<int>(sql, new { FormId = formId })) == 0;
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        // This counts any role whose IsWebRol is set, including 0, while the list queries require
        // the flag to equal 1.
        string sql = $"SELECT COUNT(*) FROM Gn_Rols WHERE NOT IsWebRol IS NULL and Code = {code}";
        return (await _connectionContext.ExecuteScalarAsync<int>(sql)) > 0;
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // UserCode falls back to -1 if it does not convert. "code" is passed as the key column
        // name, followed by a label and an empty final argument.
        await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo!.UserCode.ToInt(defaultValue: -1), keyValue, "code", "نقش سازمانی", "");
    }
}
