/*
 * Manages detail-account groups, stored as Tblmoain rows whose CodeKol holds the group's level;
 * they are read through VTblMoain, where the level appears as Ko_State (20, 21 or 22). Lists can
 * be narrowed by level and by a set of codes, and combo lookups add search and sort on Code and
 * Name. Each read row carries a child count of detail accounts linked through VTblTafzili_Control.
 * GetMaxIdAsync proposes the next code under a level using the group-code length from the login
 * token, and IsDuplicatedAsync compares names with spaces ignored.
 */
using Dapper;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class DetailAccountGroupRepository(
   IConnectionContext connectionContext,
   ITokenHelper tokenHelper,
   ITranslate translate)
   : GenericRepository(connectionContext), IDetailAccountGroupRepository
{
   private readonly ITokenHelper _tokenHelper = tokenHelper;
   private readonly ITranslate _translate = translate;
   /// <summary>
   /// The entity's Level is written into CodeKol, which is the column later read back as Ko_State.
   /// </summary>
   public async Task InsertAsync(DetailAccountGroup entity)
   {
      string sql = @"INSERT INTO Tblmoain(
   Code,
   CodeKol,
   Name,
   LatinName)
VALUES (
   @Code,
   @Level,
   @Name,
   @LatinName) ";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task UpdateAsync(DetailAccountGroup entity)
   {
      // Only the names change; the code and the level are fixed once inserted.
      string sql = @"UPDATE Tblmoain
SET Name = @Name, 
    LatinName = @LatinName
WHERE Code = @Code";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task DeleteAsync(long code)
   {
      string sql = $@"DELETE TblMoain WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<DetailAccountGroupDto> GetAsync(long code)
   {
      string sql = GetSql(code: code);
      return await _connectionContext.QueryFirstOrDefaultAsync<DetailAccountGroupDto>(sql);
   }
   public async Task<ResultSet<DetailAccountGroupDto>> GetAllAsync(
      DetailAccountLevel level, IEnumerable<long> codes = null, string filter = null, string sort = null, int pageNo = -1)
   {
      // A level of -1 selects all three group levels. When codes is null, no code filter is added.
      // An empty set adds "Code IN (0)", and a non-empty set is joined with commas into an IN
      // list.
      string sql = $@"SELECT 
   Code,
   Name,
   LatinName,
   Level = Ko_State   
FROM VTblMoain 
WHERE Ko_State {((int)level != -1 ? $"= {level.ToInt(-1)}" : "IN(20,21,22)")}
   {(codes != null && codes.Any() ? "AND Code IN (" + codes.Join(",") + ")" : "")}
   {(codes != null && !codes.Any() ? "AND Code IN (0)" : "")}";
      return await GetAllAsync<DetailAccountGroupDto>(sql, filter, pageNo, sort);
   }
   public async Task<ResultSet<DetailAccountGroupDto>> GetItemsAsync(
      DetailAccountLevel? level = null, string search = null, string selectedCode = null, string sort = nameof(DetailAccountGroupDto.Name), int? page = 1)
   {
      // The search text is matched against Code and Name, and selectedCode is passed to the sort
      // builder; a null page falls back to page 1.
      sort = GetSortCombo(selectedCode, sort, nameof(DetailAccountGroupDto.Code));
      string filter = GetFilterCombo(search, nameof(DetailAccountGroupDto.Code), nameof(DetailAccountGroupDto.Name));
      string sql = GetSql(level: level);
      return await GetAllAsync<DetailAccountGroupDto>(sql, filter, page ?? 1, sort);
   }
   /// <summary>
   /// Counts the same VTblKol_Control rows that the coding settings read reports as
   /// DetailAccountGroupCount.
   /// </summary>
   public async Task<long> GetCountAsync()
   {
      string sql = @"SELECT COUNT(*) 
FROM VTblKol_Control 
WHERE State NOT IN (22,21,20)";
      return await _connectionContext.ExecuteScalarAsync<long>(sql);
   }
   public async Task<string> GetMaxIdAsync(long levelCode)
   {
      short length = _tokenHelper.LoginInfo.DetailAccountGroupLength;
      var baseVal = "00000000000000000000000000000000000000000000000000";
      // With no existing code under level 20 and a length of 4, the default is "20"+"1"+"000" =
      // 201000, and adding 1 gives 201001. Substring(3) then drops "201", returning "001". If the
      // max is already 201005, the result is "006". Dropping three characters strips a two-digit
      // level plus the fixed 1.
      string sql = $"SELECT ISNULL(Max(Code),{levelCode}1{baseVal.Left(length - 1)}) + 1 FROM TblMoain Where CodeKol = {levelCode}";
      return (await _connectionContext.ExecuteScalarAsync<long>(sql)).ToString().Substring(3);
   }
   public async Task<bool> IsEntityExistsAsync(long code)
   {
      string sql = $@"SELECT COUNT(*) 
FROM TblMoain 
WHERE Code = {code}";
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   public async Task<bool> IsDuplicatedAsync(string name, long? code)
   {
      // Names are compared with spaces removed on both sides, only among codes starting with "99".
      // When editing, the row's own code is excluded.
      string sql = @"SELECT COUNT(*) 
FROM TblMoain 
WHERE Replace(Name,' ','') = @Name
   AND SUBSTRING(CAST(Code as varchar),1,2) = '99'
   " + (code.HasValue ? $"AND Code != {code}" : "");
      return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name.Replace(" ", "") }) > 0;
   }

   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {

      // Logged the same way as the other repositories: user code -1 when unconvertible, 0 without
      // login info, with a fixed label passed through _translate.
      await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0, keyValue, "Code", _translate.GetValue("حساب گروه تفصیل"), "");
   }
   private static string GetSql(DetailAccountLevel? level = null, long? code = null)
   {
      // The LEFT JOIN leaves ChildCount NULL for a group with no linked detail accounts. A null
      // level means all three group levels.
      return @$"SELECT 
   Vm.Code,
   Vm.Name,
   Vm.LatinName,
   Level = Ko_State,
   ChildCount
FROM VTblMoain Vm
LEFT JOIN (
   SELECT 
       C.Codemoain,
       ChildCount = COUNT(*) 
   FROM VTblTafzili_Control C 
   INNER JOIN Tbltafzili T ON T.Code = C.Code 
   GROUP BY C.codemoain 
)Sh ON Sh.CodeMoain = Vm.Code
WHERE 1=1
   {(!level.HasValue ? "AND Vm.Ko_State IN(20,21,22)" : $"AND Vm.Ko_State = {(int)level.Value}")}
   {(code.HasValue ? $"AND Vm.Code = {code}" : "")}";
   }
}
