/*
 * Persists correspondent groups in Th_TarafHGroups together with their user links in
 * Th_LinkTarafHGroupsUser, and writes audit log entries. Insert and update write the group row
 * first and then rebuild its links. Update deletes every existing link and reinserts the current
 * Users list, so that list fully replaces what was stored. Reads load the group from one shared
 * SELECT and attach its users by joining the link table to LUsers. List and combo queries pass
 * their SQL to the base GenericRepository.GetAllAsync for filtering, sorting and paging.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class CorrespondentGroupRepository(
   IConnectionContext connectionContext,
   ITokenHelper tokenHelper,
   ITranslate translate) : 
   GenericRepository(connectionContext), ICorrespondentGroupRepository
{
   private readonly ITokenHelper _tokenHelper = tokenHelper;
   private readonly ITranslate _translate = translate;

   public async Task InsertAsync(CorrespondentGroup entity)
   {
      // A new code is computed only when entity.Code is zero or negative, and a positive code is
      // inserted as given. Either way Code is an output parameter, so entity.Code afterward holds
      // the value used, and the user links below are written with it.
      var sql =
$"""
{ (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Th_TarafHGroups ) " : "") }
INSERT INTO Th_TarafHGroups(
   Code,
   Name,
   Tozihat,
   IsAllUserCredit) 
VALUES(
   @Code,
   @Name,
   @Summary,
   @IsAllUserCredit)
""";

      await _connectionContext.ExecuteAsync(sql.ToString(), 
         new DynamicParameters(entity).Output(entity, x => x.Code));

      //Insert Users Data
      if (entity.Users != null && entity.Users.Count != 0)
         await InsertUserAsync(entity.Code, entity.Users);
   }

   public async Task UpdateAsync(CorrespondentGroup entity)
   {
      var sql = 
$"""
UPDATE Th_TarafHGroups 
SET Name = @Name, 
   Tozihat = @Summary,
   IsAllUserCredit = @IsAllUserCredit   
WHERE Code = {entity.Code}
""";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

      //Update Users Data
      await DeleteUserAsync(entity.Code);
      // Links are deleted even when Users is null or empty, so such an update leaves the group
      // with no users.
      if (entity.Users != null && entity.Users.Count != 0)
         await InsertUserAsync(entity.Code, entity.Users);
   }

   public async Task DeleteAsync(long code)
   {
      // The group row is removed here together with its user links in Th_LinkTarafHGroupsUser.
      var sql = $" DELETE FROM Th_TarafHGroups WHERE Code = {code} ";     

      await DeleteUserAsync(code);
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<CorrespondentGroupDetailDto?> GetAsync(long code)
   {
      var sql = GetSql(code);
      var result = await _connectionContext.QueryFirstOrDefaultAsync<CorrespondentGroupDetailDto>(sql);

      // Users are loaded only when the group row exists, so a missing code returns null without a
      // second query.
      if (result != null)
         result.Users = await GetUsersAsync(code);

      return result;
   }

   public async Task<ResultSet<CorrespondentGroupDto>> GetAllAsync(
      string? filter = null, string? sort = null, int pageNo = -1)
   {
      var sql = GetSql();

      return await GetAllAsync<CorrespondentGroupDto>(sql, filter, pageNo, sort);
   }

   public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
   {
      // The selected code and the search text are turned into sort and filter clauses by the base
      // class, and page 1 is requested for the combo.
      var sort = GetSortCombo(selectedCode); 
      var filter = GetFilterCombo(search);
      var sql = "SELECT Code,Name FROM Th_TarafHGroups ";

      return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
   }

   public Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // The user code is LoginInfo.UserCode passed through ToInt(-1), and 0 without login info.
      // The table label is a translated display name.
      return InsertGeneralLogAsync(description, operationName, 
         _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0, 
         keyValue, nameof(CorrespondentGroup.Code), _translate.GetValue("گروه اشخاص"));   
   }

   private async Task InsertUserAsync(long correspondentGroupCode, 
      IEnumerable<CorrespondentGroupUser> users)
   {
      // The group code is embedded in the SQL while @UserCode binds per item. Because the users
      // collection is passed as parameters, Dapper runs the insert once for each user.
      var sql = 
$"""
INSERT INTO Th_LinkTarafHGroupsUser (
   CodeGroup,
   CodeUser) 
VALUES (
   {correspondentGroupCode},
   @UserCode)
""";

      await _connectionContext.ExecuteAsync(sql, users);
   }

   private async Task DeleteUserAsync(long correspondentGroupCode)
   {
      var sql = 
$"DELETE FROM Th_LinkTarafHGroupsUser WHERE CodeGroup= {correspondentGroupCode}";

      await _connectionContext.ExecuteAsync(sql);
   }

   private async Task<IEnumerable<CodeNameModel>> GetUsersAsync(long correspondentGroupCode)
   {
      // The inner join drops any link whose user has no row in LUsers. Each result's Code is the
      // user code and its Name is the UserName.
      var sql = 
$"""
SELECT Code = T1.CodeUser,
   Name = T2.UserName
FROM Th_LinkTarafHGroupsUser T1
INNER JOIN LUsers T2 ON T1.CodeUser = T2.UserCode
WHERE T1.CodeGroup = {correspondentGroupCode}
""";

      return await _connectionContext.QueryAsync<CodeNameModel>(sql);
   }

   /// <summary>
   /// With no code, WHERE 1=1 matches every group; with a code such as 5, it appends AND Code=5. A
   /// null IsAllUserCredit reads as 1.
   /// </summary>
   private static string GetSql(long? code = null) 
   {
      return
$"""
SELECT 
   Code,
   Name,
   Summary = Tozihat,
   IsAllUserCredit = ISNULL(IsAllUserCredit,1)
FROM Th_TarafHGroups
WHERE 1=1
{(code != null ? $"AND Code={code}" : "")}
""";
   }
}
