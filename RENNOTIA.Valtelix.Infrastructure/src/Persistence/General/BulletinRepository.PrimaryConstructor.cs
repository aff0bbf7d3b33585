/*
 * Stores and lists bulletin rows in Ed_Boltan via Dapper on the inherited connection context, and
 * writes audit log entries tagged with the logged-in user. InsertAsync assigns the next code in
 * SQL and returns it through an output parameter. Insert and update bind the thumbnail only when
 * PicThumb is non-empty and write NULL otherwise. GetAllAsync builds a base query and, for the
 * Validated state, narrows it to active rows whose date range covers today. It then hands
 * filtering, sorting and paging to the base GenericRepository.GetAllAsync.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class BulletinRepository(
   IConnectionContext connectionContext,
   ITokenHelper tokenHelper,
   ITranslate translate) 
   : GenericRepository(connectionContext), IBulletinRepository
{
   private readonly ITokenHelper _tokenHelper = tokenHelper;
   private readonly ITranslate _translate = translate;

   public async Task InsertAsync(Bulletin entity)
   {
      // Code is MAX(Code)+1, or 1 on an empty table, and flows back into entity.Code. DateCreate
      // is today's date from DateExtensions.GetSystemDate, embedded as a quoted literal rather
      // than bound as a parameter.
      var sql =
$"""
SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Ed_Boltan) 
INSERT INTO Ed_Boltan(
   Code,
   Name,
   Body,
   DateValidFrom,
   DateValidTo,
   TimeValidFrom,
   TimeValidTo,
   Active,
   Weblink,
   DateCreate,
   IconImage,
   AttCodes,
   IsModal) 
VALUES(
   @Code,
   @Name,
   @Body,
   @FromDateLocal,
   @ToDateLocal,
   @FromTime,
   @ToTime,
   @IsActive,
   @Link,
   '{DateExtensions.GetSystemDate(DateTime.Now)}',
   {(entity.PicThumb.IsNotEmpty() ? "@PicThumb" : "NULL")},
   @FileName,
   @IsModal)
""";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
   }

   public async Task UpdateAsync(Bulletin entity)
   {
      // IconImage becomes NULL when PicThumb is empty, so an update without a thumbnail clears any
      // stored image.
      var sql =
"""
UPDATE Ed_Boltan 
SET Name = @Name,
   Body = @Body,
   DateValidFrom = @FromDateLocal,
   DateValidTo = @ToDateLocal,
   TimeValidFrom = @FromTime,
   TimeValidTo = @ToTime,
   Active = @IsActive,
   WebLink = @Link,
   IconImage = 
""" + (entity.PicThumb.IsNotEmpty() ? "@PicThumb" : "NULL") +
"""
   ,
   AttCodes = @FileName,
   IsModal = @IsModal
WHERE Code = @Code
""";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));   
   }

   public async Task DeleteAsync(long code)
   {
      var sql = $@"DELETE FROM Ed_Boltan WHERE Code = {code}";

      await _connectionContext.ExecuteAsync(sql);   
   }

   public async Task<BulletinDto?> GetAsync(long code)
   {
      // This single-row read includes PicThumb, while the list query in GetAllAsync leaves
      // IconImage out, so list items carry no thumbnail.
      var sql =
$"""
SELECT 
   Code,
   Name,
   Body,
   Link = WebLink,
   FromDateLocal = dateValidFrom,
   FromTime = timeValidFrom,
   IsActive = Active,
   ToTime = timeValidTo,
   ToDateLocal = dateValidTo,
   RegDateLocal = DateCreate,
   PicThumb = IconImage,
   FileName = AttCodes,
   IsModal
FROM Ed_Boltan 
WHERE Code = {code}
""";

      return await _connectionContext.QueryFirstOrDefaultAsync<BulletinDto>(sql);   
   }

   public async Task<ResultSet<BulletinsDto>> GetAllAsync(
      BulletinValidationState validationState, 
      string? filter = null, string? sort = null, int pageNo = 0)
   {
      // Today's date, in the same GetSystemDate form used for DateCreate, goes into the Validated
      // check as a quoted literal. It is compared against dateValidFrom and dateValidTo only; the
      // time columns play no part in the filter.
      var date = DateExtensions.GetSystemDate(DateTime.Now);

      // WHERE 1=1 lets the validity conditions start with AND. For any state other than Validated
      // nothing is appended, so active, inactive and out-of-range bulletins are all returned.
      var sql =
$"""
SELECT 
   Code,
   Name,
   Body,
   Link = WebLink,
   FromDateLocal = dateValidFrom,
   FromTime = timeValidFrom,
   IsActive = Active,
   ToTime = timeValidTo,
   ToDateLocal = dateValidTo,
   RegDateLocal = DateCreate,
   FileName = AttCodes,
   IsModal
FROM Ed_Boltan 
WHERE 1=1
   {(validationState == BulletinValidationState.Validated ? 
   $"""
   AND '{date}' >= dateValidFrom
   AND '{date}' <= dateValidTo
   AND Active = 1
   """ : "")}
""";

      return await GetAllAsync<BulletinsDto>(sql, filter, pageNo, sort);
   }

   public Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // The user code is LoginInfo.UserCode passed through ToInt(-1), and 0 when there is no login
      // info. Code is the key column name, and the table label is the translated text.
      return InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0, 
         keyValue, nameof(Bulletin.Code), _translate.GetValue("اعلانات"));   
   }
}
