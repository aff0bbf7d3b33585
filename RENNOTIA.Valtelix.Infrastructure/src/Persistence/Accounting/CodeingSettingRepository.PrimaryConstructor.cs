/*
 * Reads and writes the per-level account code lengths kept in HS_CodeingLength, and reports how
 * many active accounts exist at each level. Insert and update map entity properties onto the
 * table's differently named columns through Dapper parameters. The read aliases those columns back
 * to DTO names and attaches the counts. IsEntityExistsAsync lets a caller choose between inserting
 * and updating, and log entries go through the base class's general log with the current user
 * code.
 */
using Dapper;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CodeingSetting;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class CodeingSettingRepository(
   IConnectionContext connectionContext,
   ITranslate translate,
   ITokenHelper tokenHelper)
   : GenericRepository(connectionContext), ICodeingSettingRepository
{
   private readonly ITranslate _translate = translate;
   private readonly ITokenHelper _tokenHelper = tokenHelper;
   public async Task InsertAsync(CodeingSetting entity)
   {
      string sql = @"INSERT INTO HS_CodeingLength(
   LenHesabGroups,
   LenKol,
   LenMoain,
   LenTafsil,
   LenTafsilGroups)
VALUES(
   @GroupAccountLength,
   @LedgerAccountLength,
   @SubsidiaryAccountLength,
   @DetailAccountLength,
   @DetailAccountGroupLength)";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   /// <summary>
   /// The UPDATE has no WHERE clause, so it rewrites every row of HS_CodeingLength; the table is
   /// treated as holding one settings row, with IsEntityExistsAsync deciding whether this or
   /// InsertAsync applies.
   /// </summary>
   public async Task UpdateAsync(CodeingSetting entity)
   {
      string sql = $@"UPDATE HS_CodeingLength 
SET LenHesabGroups = @GroupAccountLength,
   LenKol = @LedgerAccountLength,
   LenMoain = @SubsidiaryAccountLength,
   LenTafsil = @DetailAccountLength,
   LenTafsilGroups = @DetailAccountGroupLength";
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task<CodeingSettingDto> GetAsync(string databaseName = null)
   {
      // When databaseName is given, each table is prefixed with "name..", so the query reads that
      // database's default schema on the same server; for example "Db1" gives
      // Db1..HS_CodeingLength. Each CROSS JOIN subquery yields exactly one count row, so the
      // result has as many rows as HS_CodeingLength. Detail-account groups are counted as
      // VTblKol_Control rows whose State is not 20, 21 or 22, while the other levels count rows
      // with State=0.
      string sql = $@"SELECT
   GroupAccountLength = LenHesabGroups,
   LedgerAccountLength = LenKol,
   SubsidiaryAccountLength = LenMoain,
   DetailAccountLength = LenTafsil,
   DetailAccountGroupLength = LenTafsilGroups,
   GroupAccountCount,
   LedgerAccountCount,
   SubsidiaryAccountCount,
   DetailAccountGroupCount,
   DetailAccountCount
FROM {(databaseName.IsNotEmpty() ? databaseName + ".." : "")}HS_CodeingLength Co
CROSS JOIN ( SELECT GroupAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? databaseName + ".." : "")}Hesab_Groups WHERE State=0 )HG 
CROSS JOIN ( SELECT LedgerAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? databaseName + ".." : "")}Tblkol WHERE State=0 )HK 
CROSS JOIN ( SELECT SubsidiaryAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? databaseName + ".." : "")}Tblmoain WHERE State=0)HM 
CROSS JOIN ( SELECT DetailAccountGroupCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? databaseName + ".." : "")}VTblKol_Control WHERE State not in (22,21,20))TG 
CROSS JOIN ( SELECT DetailAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? databaseName + ".." : "")}Tbltafzili WHERE State=0)Ht";
      // Returns null when HS_CodeingLength has no row.
      return await _connectionContext.QueryFirstOrDefaultAsync<CodeingSettingDto>(sql);
   }

   public async Task<bool> IsEntityExistsAsync()
   {
      string sql = $@"SELECT COUNT(*) FROM HS_CodeingLength";
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // The user code becomes -1 when it does not convert to an int, and 0 when there is no login
      // info.
      await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0, keyValue, "Code", _translate.GetValue("تنظیمات کدینگ"), "");
   }
}
