/*
 * Reads and writes detail account groups, stored as TblMoain rows and read through the VTblMoain
 * view with their level in Ko_State (20, 21 or 22). Writes bind entity properties by name, and
 * lookups build SQL from GetSql or inline text, handing paging, filtering and sorting to the base
 * class's GetAllAsync. GetMaxIdAsync proposes the next code suffix within a level,
 * IsDuplicatedAsync checks names, and each change can be logged under the current user.
 */
using Dapper;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class DetailAccountGroupRepository : GenericRepository, IDetailAccountGroupRepository
{
   private ITokenHelper _tokenHelper;
   private ITranslate _translate;

   public DetailAccountGroupRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) 
      : base(connectionContext)
   {
      _tokenHelper = tokenHelper;
      _translate = translate;
   }

   public async Task InsertAsync(DetailAccountGroup entity)
   {
      // The entity's Level is stored in the CodeKol column, which GetMaxIdAsync later filters on.
      var sql = @"INSERT INTO Tblmoain(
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
      var sql = @"UPDATE Tblmoain
SET Name = @Name, 
    LatinName = @LatinName
WHERE Code = @Code";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task DeleteAsync(long code)
   {
      var sql = $"DELETE TblMoain WHERE Code = {code}";

      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<DetailAccountGroupDto> GetAsync(long code)
   {
      var sql = GetSql(code: code);
      return await _connectionContext.QueryFirstOrDefaultAsync<DetailAccountGroupDto>(sql);
   }

   public async Task<ResultSet<DetailAccountGroupDto>> GetAllAsync(
      DetailAccountLevel level, IEnumerable<long> codes = null, 
      string filter = null, string sort = null, int pageNo = -1)
   {
      // Level Both selects all three levels 20–22, and any other level selects its own number. A
      // null codes list adds no filter, while an empty one adds Code IN (0), so only a group coded
      // 0 could match.
      var sql = $@"SELECT 
   Code,
   Name,
   LatinName,
   Level = Ko_State   
FROM VTblMoain 
WHERE Ko_State {(level != DetailAccountLevel.Both ? $"= {level.ToInt()}" : "IN(20,21,22)")}
   {(codes != null && codes.Any() ? $"AND Code IN ({codes.Join(",")})" : "")}
   {(codes != null && codes.Any().Not() ? $"AND Code IN (0)" : "")}";

      return await GetAllAsync<DetailAccountGroupDto>(sql, filter, pageNo, sort);
   }

   public async Task<ResultSet<DetailAccountGroupDto>> GetItemsAsync(
      DetailAccountLevel? level = null, string search = null, 
      string selectedCode = null, string sort = "Name", int? page = 1)
   {
      // A null page is read as page 1, and a null level lists all three levels.
      sort = GetSortCombo(selectedCode, sort, "Code");
      var filter = GetFilterCombo(search, "Code", "Name");

      var baseSql = GetSql(level: level);

      return await GetAllAsync<DetailAccountGroupDto>(
         sqlCommand: baseSql, filter: filter, page.GetValueOrDefault(1), sort: sort
      );
   }

   public async Task<long> GetCountAsync()
   {
      // Counts the same rows as the DetailAccountGroupCount column of the coding settings query.
      var sql = @"SELECT COUNT(*) 
FROM VTblKol_Control 
WHERE State NOT IN (22,21,20)";

      return await _connectionContext.ExecuteScalarAsync<long>(sql);
   }

   public async Task<string> GetMaxIdAsync(long levelCode)
   {
      // When the level already has groups, the result is Max(Code) + 1 with its first three
      // characters dropped, e.g. 201005 becomes 201006 and then "006". With none, the fallback is
      // levelCode followed by a 1 and length - 1 zeros, plus 1. LoginInfo must be set here, since
      // it is dereferenced without a null check.
      var length = _tokenHelper.LoginInfo.DetailAccountGroupLength;
      var zeros = "00000000000000000000000000000000000000000000000000";
      var sql = $"SELECT ISNULL(Max(Code),{levelCode}1{zeros.Left(length - 1)}) + 1 FROM TblMoain Where CodeKol = {levelCode}";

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
      // Spaces are removed from both the stored and the given name, so "A B" and "AB" clash. Only
      // codes starting with 99 are compared, and when code is given that row is excluded so a
      // group can keep its own name on update.
      var sql = $@"SELECT COUNT(*) 
FROM TblMoain 
WHERE Replace(Name,' ','') = @Name
   AND SUBSTRING(CAST(Code as varchar),1,2) = '99'
   {(code.HasValue ? $"AND Code != {code}" : "")}";

      return await _connectionContext.ExecuteScalarAsync<long>(sql, new {Name = name.Replace(" ", "") }) > 0;
   }

   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
         keyValue, "Code", _translate.GetValue("حساب گروه تفصیل"));
   }

   /// <summary>
   /// ChildCount comes from a LEFT JOIN on detail accounts grouped by Codemoain, so it is null for
   /// a group with no detail accounts.
   /// </summary>
   private static string GetSql(DetailAccountLevel? level = default, long? code = default)
      => $@"SELECT 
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
   {(level == null ? $"AND Vm.Ko_State IN(20,21,22)" : $"AND Vm.Ko_State = {(int)level}")}
   {(code == null ? "" : $"AND Vm.Code = {code}")}";
}
