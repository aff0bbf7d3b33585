/*
 * Stores and reads bulletins in table Ed_Boltan through Dapper calls on the connection context
 * inherited from GenericRepository. InsertAsync creates the row's Code inside the SQL and writes
 * it back to the entity. UpdateAsync, DeleteAsync and GetAsync each address a single row by Code.
 * GetAllAsync builds a base query, can narrow it to bulletins that are currently valid, and passes
 * filtering, sorting and paging to the inherited GetAllAsync. InsertLogAsync records an operation
 * against the current user's code.
 */
using Dapper;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class BulletinRepository : GenericRepository, IBulletinRepository
    {
        /// <summary>
        /// Supplies the login info whose user code is written into each log entry.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;
        public BulletinRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper,
             ITranslate translate) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
        }
        public async Task InsertAsync(Bulletin entity)
        {
            // The new Code is one more than the table's highest Code, so a maximum of 41 gives 42,
            // and an empty table gives 1 because ISNULL turns the missing maximum into 0.
            // DateCreate is set from the current system date as a literal, not from the entity.
            // IconImage is bound to @PicThumb only when PicThumb is not empty; otherwise it is
            // stored as NULL.
            var sql = $"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Ed_Boltan) " + $"\r\nINSERT INTO Ed_Boltan(\r\n   Code,\r\n   Name,\r\n   Body,\r\n   DateValidFrom,\r\n   DateValidTo,\r\n   TimeValidFrom,\r\n   TimeValidTo,\r\n   Active,\r\n   Weblink,\r\n   DateCreate,\r\n   IconImage,\r\n   AttCodes,\r\n   IsModal) \r\nVALUES(\r\n   @Code,\r\n   @Name,\r\n   @Body,\r\n   @FromDateLocal,\r\n   @ToDateLocal,\r\n   @FromTime,\r\n   @ToTime,\r\n   @IsActive,\r\n   @Link,\r\n   '{DateExtensions.GetSystemDate(DateTime.Now)}',\r\n   {(entity.PicThumb.IsNotEmpty() ? "@PicThumb" : "NULL")},\r\n   @FileName,\r\n   @IsModal)";
            // Output binds @Code as an output parameter and copies its final value into
            // entity.Code after the statement runs, so the caller can read the assigned code.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
        }
        public async Task UpdateAsync(Bulletin entity)
        {
            // Code itself is never changed and selects the row. An empty PicThumb sets IconImage
            // to NULL, which clears any stored image instead of keeping it.
            var sql = "UPDATE Ed_Boltan " +
                $"\r\nSET Name = @Name,\r\n   Body = @Body,\r\n   DateValidFrom = @FromDateLocal,\r\n   DateValidTo = @ToDateLocal,\r\n   TimeValidFrom = @FromTime,\r\n   TimeValidTo = @ToTime,\r\n   Active = @IsActive,\r\n   WebLink = @Link,\r\n   IconImage = {(entity.PicThumb.IsNotEmpty() ? "@PicThumb" : "NULL")},\r\n   AttCodes = @FileName,\r\n   IsModal = @IsModal\r\nWHERE Code = @Code";
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }
        public async Task DeleteAsync(long code)
        {
            var sql = $"DELETE FROM Ed_Boltan WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }
        public async Task<BulletinDto> GetAsync(long code)
        {
            // The column aliases match the BulletinDto property names so that Dapper can map them.
            // When no row has this code, QueryFirstOrDefaultAsync returns the default value.
            var sql = $"SELECT \r\n   Code,\r\n   Name,\r\n   Body,\r\n   Link = WebLink,\r\n   FromDateLocal = dateValidFrom,\r\n   FromTime = timeValidFrom,\r\n   IsActive = Active,\r\n   ToTime = timeValidTo,\r\n   ToDateLocal = dateValidTo,\r\n   RegDateLocal = DateCreate,\r\n   PicThumb = IconImage,\r\n   FileName = AttCodes,\r\n   IsModal\r\nFROM Ed_Boltan \r\nWHERE Code = {code}";
            return await _connectionContext.QueryFirstOrDefaultAsync<BulletinDto>(sql);
        }
        public async Task<ResultSet<BulletinsDto>> GetAllAsync(BulletinValidationState validationState,
             string? filter = null, string? sort = null, int pageNo = 0)
        {
            var date = DateExtensions.GetSystemDate(DateTime.Now);
            // WHERE 1=1 lets an optional condition start with AND. For the Valid state, today's
            // system date must lie between dateValidFrom and dateValidTo inclusive, and Active
            // must be 1. Any other state adds no condition. IconImage is not selected here, unlike
            // in GetAsync.
            var sql = "SELECT \r\n   Code,\r\n   Name,\r\n   Body,\r\n   Link = WebLink,\r\n   FromDateLocal = dateValidFrom,\r\n   FromTime = timeValidFrom,\r\n   IsActive = Active,\r\n   ToTime = timeValidTo,\r\n   ToDateLocal = dateValidTo,\r\n   RegDateLocal = DateCreate,\r\n   FileName = AttCodes,\r\n   IsModal\r\nFROM Ed_Boltan \r\nWHERE 1=1\r\n   " + (validationState == BulletinValidationState.Valid ?
                $"AND '{date}' >= dateValidFrom\r\nAND '{date}' <= dateValidTo\r\nAND Active = 1" :
                "");
            // The base method takes pageNo before sort, which differs from this method's own
            // parameter order.
            return await GetAllAsync<BulletinsDto>(sql, filter, pageNo, sort);
        }
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // The user code is 0 when there is no login info. "Code" is passed as the key column
            // name, and the label comes from the translation service.
            await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0
                  , keyValue, "Code", _translate.GetValue("اعلانات"));
        }
    }
}
