/*
 * Manages groups in Th_TarafHGroups together with their user links in Th_LinkTarafHGroupsUser.
 * Insert and update first write the group row and then its links, while delete removes the links
 * before the group. An update replaces the links completely, deleting them and inserting the
 * current set. GetAsync loads the group and then its users. The list and combo queries go through
 * the inherited GetAllAsync.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class CorrespondentGroupRepository : GenericRepository, ICorrespondentGroupRepository
    {
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;
        public CorrespondentGroupRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper,
            ITranslate translate) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
        }
        public async Task InsertAsync(CorrespondentGroup entity)
        {
            // When Code is 0 or negative, a new code is computed as the highest code plus one, so
            // 7 gives 8 and an empty table gives 1. Otherwise the caller's Code is inserted as
            // given. Output copies @Code back into entity.Code, so the links below use the
            // assigned code.
            var sql = $"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Th_TarafHGroups ) " : "")}" + $"\r\nINSERT INTO Th_TarafHGroups(\r\n   Code,\r\n   Name,\r\n   Tozihat,\r\n   IsAllUserCredit) \r\nVALUES(\r\n   @Code,\r\n   @Name,\r\n   @Summary,\r\n   @IsAllUserCredit)";
            await _connectionContext.ExecuteAsync(sql.ToString(), new DynamicParameters(entity).Output(entity, x => x.Code));
            // Link rows are written only when Users is non-null and has at least one element.
            if (entity.Users != null && entity.Users.Any())
            {
                await InsertUserAsync(entity.Code, entity.Users);
            }
        }
        public async Task UpdateAsync(CorrespondentGroup entity)
        {
            var sql = $"UPDATE Th_TarafHGroups \r\nSET Name = @Name, \r\n   Tozihat = @Summary,\r\n   IsAllUserCredit = @IsAllUserCredit   \r\nWHERE Code = {entity.Code}";
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
            // Existing links are removed on every update, so a null or empty Users list leaves the
            // group with no users.
            await DeleteUserAsync(entity.Code);
            if (entity.Users != null && entity.Users.Any())
            {
                await InsertUserAsync(entity.Code, entity.Users);
            }
        }
        public async Task DeleteAsync(long code)
        {
            // The group row is deleted together with its user links in Th_LinkTarafHGroupsUser.
            var sql = $" DELETE FROM Th_TarafHGroups WHERE Code = {code} ";
            // The link rows are removed before the group row, so no links remain for a deleted
            // code.
            await DeleteUserAsync(code);
            await _connectionContext.ExecuteAsync(sql);
        }
        public async Task<CorrespondentGroupDetailDto> GetAsync(long code)
        {
            var sql = GetSql(code);
            var result = await _connectionContext.QueryFirstOrDefaultAsync<CorrespondentGroupDetailDto>(sql);
            // When the group does not exist, null is returned and the user query is skipped.
            if (result == null)
            {
                return null;
            }
            result.Users = await GetUsersAsync(code);
            return result;
        }
        public async Task<ResultSet<CorrespondentGroupDto>> GetAllAsync(string? filter = null,
            string? sort = null, int pageNo = -1)
        {
            // pageNo defaults to -1 here. Its meaning is left to the base GetAllAsync.
            var sql = GetSql();
            return await GetAllAsync<CorrespondentGroupDto>(sql, filter, pageNo, sort);
        }
        public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string selectedCode = null)
        {
            // The inherited helpers build the sort from selectedCode and the filter from search.
            // Page 1 is always requested.
            var sort = GetSortCombo(selectedCode);
            var filter = GetFilterCombo(search);
            var sql = "SELECT Code,Name FROM Th_TarafHGroups ";
            return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
        }
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0
               , keyValue, "Code", _translate.GetValue("گروه اشخاص"));
        }
        private async Task InsertUserAsync(long correspondentGroupCode, IEnumerable<CorrespondentGroupUser> users)
        {
            // Dapper runs this statement once for each element of users, binding @UserCode from
            // that element. The group code is embedded in the statement text.
            var sql = $"INSERT INTO Th_LinkTarafHGroupsUser (\r\n   CodeGroup,\r\n   CodeUser) \r\nVALUES (\r\n   {correspondentGroupCode},\r\n   @UserCode)";
            await _connectionContext.ExecuteAsync(sql, users);
        }
        private async Task DeleteUserAsync(long correspondentGroupCode)
        {
            var sql = $"DELETE FROM Th_LinkTarafHGroupsUser WHERE CodeGroup= {correspondentGroupCode}";
            await _connectionContext.ExecuteAsync(sql);
        }
        private async Task<IEnumerable<CodeNameModel>> GetUsersAsync(long correspondentGroupCode)
        {
            // The inner join keeps only links whose CodeUser matches a row in LUsers, and it
            // returns that user's UserName as Name.
            var sql = $"SELECT Code = T1.CodeUser,\r\n   Name = T2.UserName\r\nFROM Th_LinkTarafHGroupsUser T1\r\nINNER JOIN LUsers T2 ON T1.CodeUser = T2.UserCode\r\nWHERE T1.CodeGroup = {correspondentGroupCode}";
            return await _connectionContext.QueryAsync<CodeNameModel>(sql);
        }
        private static string GetSql(long? code = null)
        {
            // A NULL IsAllUserCredit is read as 1. Without a code, every group is selected. With
            // code 5, "AND Code=5" is appended.
            var sql = "SELECT \r\n   Code,\r\n   Name,\r\n   Summary = Tozihat,\r\n   IsAllUserCredit = ISNULL(IsAllUserCredit,1)\r\nFROM Th_TarafHGroups\r\nWHERE 1=1\r\n" + (code.HasValue ? $"AND Code={code}" : "");
            return sql;
        }
    }
}
