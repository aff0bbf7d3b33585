/*
 * Stores and reads the account-code length settings held in HS_CodeingLength, using Dapper on the
 * shared connection context. Insert and update map the entity's length properties onto the table's
 * columns. GetAsync reads those lengths back together with counts of active accounts at each
 * level, optionally from another database. IsEntityExistsAsync reports whether any settings row is
 * present, and changes are logged through the base class's general log with the current user's
 * code.
 */
using Dapper;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CodeingSetting;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class CodeingSettingRepository : GenericRepository, ICodeingSettingRepository
{
   private ITranslate _translate;
   private ITokenHelper _tokenHelper;

   public CodeingSettingRepository(IConnectionContext connectionContext, ITranslate translate, ITokenHelper tokenHelper)
      : base(connectionContext)
   {
      this._translate = translate;
      this._tokenHelper = tokenHelper;
   }

   /// <summary>
   /// Parameters are bound by property name from the entity, so each @ name must match a
   /// CodeingSetting property.
   /// </summary>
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
   /// With no WHERE clause, every row in HS_CodeingLength receives these lengths.
   /// </summary>
   public async Task UpdateAsync(CodeingSetting entity)
   {
      string sql = @"UPDATE HS_CodeingLength 
SET LenHesabGroups = @GroupAccountLength,
   LenKol = @LedgerAccountLength,
   LenMoain = @SubsidiaryAccountLength,
   LenTafsil = @DetailAccountLength,
   LenTafsilGroups = @DetailAccountGroupLength";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   /// <summary>
   /// When databaseName is given, every table name is prefixed with it and two dots, e.g. Acc gives
   /// Acc..Tblkol; null or empty reads the current database. Each CROSS JOIN subquery yields
   /// exactly one count row, so the result has one row per settings row, and null is returned when
   /// HS_CodeingLength is empty. Detail account groups are counted from VTblKol_Control rows whose
   /// State is outside 20–22, while the other counts take only State 0.
   /// </summary>
   public async Task<CodeingSettingDto> GetAsync(string databaseName = null)
   {
      var sql =
$@"SELECT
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
FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}HS_CodeingLength Co
CROSS JOIN ( SELECT GroupAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Hesab_Groups WHERE State=0 )HG 
CROSS JOIN ( SELECT LedgerAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Tblkol WHERE State=0 )HK 
CROSS JOIN ( SELECT SubsidiaryAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Tblmoain WHERE State=0)HM 
CROSS JOIN ( SELECT DetailAccountGroupCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}VTblKol_Control WHERE State not in (22,21,20))TG 
CROSS JOIN ( SELECT DetailAccountCount = COUNT(*) FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Tbltafzili WHERE State=0)Ht";

      return await _connectionContext.QueryFirstOrDefaultAsync<CodeingSettingDto>(sql);
   }

   public async Task<bool> IsEntityExistsAsync()
   {
      var sql = "SELECT COUNT(*) FROM HS_CodeingLength";
      // True as soon as at least one settings row exists, whatever its values.
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // A missing login is recorded as user code 0 rather than failing.
      await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
         keyValue, "Code", _translate.GetValue("تنظیمات کدینگ")
      );
   }
}
