/*
 * Manages web roles in Gn_Rols and answers permission questions from Gn_RolLimits rows joined to
 * user assignments in Gn_RolsUsers. The check methods return true only when the user has no
 * matching limit row. Several queries keep only roles whose IsWebRol is 1.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Models;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class RoleRepository : GenericRepository, IRoleRepository
    {
        private readonly ITokenHelper _tokenHelper;

        public RoleRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
        }

        /// <summary>
        /// Deletes the role's limit rows before the role row itself, in one batch.
        /// </summary>
        public async Task DeleteAsync(long code)
        {
            string sql = $"DELETE FROM Gn_RolLimits WHERE CodeRol = {code}\r\nDELETE FROM Gn_Rols WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Searches only web roles. A non-empty search matches anywhere in Name, and results are
        /// sorted by Name.
        /// </summary>
        public async Task<IEnumerable<RoleHeaderDto>> GetAllAsync(string search)
        {
            string sql = "SELECT \r\n   Code,\r\n   Name,\r\n   Summary=Tozihat,\r\n   IsActive\r\nFROM Gn_Rols \r\nWHERE ISNULL(IsWebRol, 0) = 1\r\n" + (search.IsNotEmpty() ? "AND Name LIKE N'%' + @Search + N'%' " : "") + "\r\nORDER BY Name";
            return await _connectionContext.QueryAsync<RoleHeaderDto>(sql, new
            {
                Search = search
            });
        }

        /// <summary>
        /// Gathers limits from every web role assigned to the user, without DISTINCT, so a limit
        /// shared by two of the user's roles appears twice.
        /// </summary>
        public async Task<IEnumerable<RoleLimitDto>> GetLimitsAsync(int userCode)
        {
            string sql = $"SELECT \r\n   ItemName, \r\n   FormName\r\nFROM Gn_RolLimits T1\r\nINNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols\r\nINNER JOIN Gn_Rols Rs ON Rs.Code = T1.CodeRol\r\nWHERE ISNULL(Rs.IsWebRol,0) = 1 \r\n   AND T2.CodeUser = {userCode}";
            return await _connectionContext.QueryAsync<RoleLimitDto>(sql);
        }

        public async Task<IEnumerable<RoleLimitDto>> GetLimitsAsync(int userCode, string itemName)
        {
            string sql = $"SELECT \r\n   ItemName, \r\n   FormName\r\nFROM Gn_RolLimits T1\r\nINNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols\r\nINNER JOIN Gn_Rols Rs ON Rs.Code = T1.CodeRol\r\nWHERE ISNULL(Rs.IsWebRol,0) = 1 \r\n   AND T2.CodeUser = {userCode} AND ItemName=@ItemName";
            return await _connectionContext.QueryAsync<RoleLimitDto>(sql, new
            {
                ItemName = itemName
            });
        }

        /// <summary>
        /// Unlike the other limit queries, this one does not join Gn_Rols, so rows from roles whose
        /// IsWebRol is not 1 are included.
        /// </summary>
        public async Task<IEnumerable<RoleLimitDto>> GetDashboardLimitsAsync(int userCode)
        {
            string sql = $"SELECT \r\n   ItemName, \r\n   FormName\r\nFROM Gn_RolLimits T1\r\nINNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols\r\nWHERE TypeCode = 4 \r\n   AND FormName = 'DashboardAccess'\r\n   AND T2.CodeUser = {userCode}";
            return await _connectionContext.QueryAsync<RoleLimitDto>(sql);
        }

        /// <summary>
        /// Returns rows with TypeCode 3 from the user's web roles.
        /// </summary>
        public async Task<IEnumerable<RoleLimitDto>> GetFormButtonLimitsAsync(int userCode)
        {
            string sql = $"SELECT \r\n   ItemName, \r\n   FormName\r\nFROM Gn_RolLimits T1\r\nINNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols\r\nINNER JOIN Gn_Rols Rs ON Rs.Code = T1.CodeRol\r\nWHERE ISNULL(Rs.IsWebRol,0) = 1 \r\n   AND TypeCode = 3 \r\n   AND T2.CodeUser = {userCode}";
            return await _connectionContext.QueryAsync<RoleLimitDto>(sql);
        }

        /// <summary>
        /// An empty formName becomes GeneralAccess, and a null or zero typeCode becomes 4. Example:
        /// key X under GeneralAccess with no row counts 0, so the method returns true.
        /// </summary>
        public async Task<bool> CheckGeneralLimitAsync(int userCode, string key, string formName = null, int? typeCode = null)
        {
            formName = string.IsNullOrEmpty(formName) ? "GeneralAccess" : formName;
            typeCode = ((!typeCode.HasValue || typeCode == 0) ? new int?(4) : typeCode);
            string sql = $"SELECT COUNT(*)\r\nFROM Gn_RolLimits T1\r\nINNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols\r\nWHERE TypeCode = {typeCode}\r\n   AND ItemName = @Key\r\n   AND FormName = @FormName\r\n   AND T2.CodeUser = {userCode}";
            int count = await _connectionContext.ExecuteScalarAsync<int>(sql, new
            {
                Key = key,
                FormName = formName
            });
            return count == 0;
        }

        /// <summary>
        /// Looks only at rows of this form whose ItemName is '-1', from any role of the user. It
        /// returns true when there are none.
        /// </summary>
        public async Task<bool> CheckFormLimitAsync(int userCode, string formId)
        {
            string sql = $"SELECT COUNT(*) \r\nFROM Gn_RolLimits T1\r\nINNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols\r\nWHERE T2.CodeUser = {userCode}\r\n   AND T1.FormName = @FormId \r\n   AND T1.ItemName = '-1' ";
            int count = await _connectionContext.ExecuteScalarAsync<int>(sql, new
            {
                FormId = formId
            });
            return count == 0;
        }

        /// <summary>
        /// Counts any role whose IsWebRol is not null, so a role flagged 0 also counts as existing.
        /// </summary>
        public async Task<bool> IsEntityExistsAsync(long code)
        {
            string sql = $"SELECT COUNT(*) FROM Gn_Rols WHERE NOT IsWebRol IS NULL and Code = {code}";
            return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
        }

        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // The user code goes through ToInt(-1), and the log uses the key column name code.
            await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo.UserCode.ToInt(-1), keyValue, "code", "نقش سازمانی", "");
        }
    }
}
