/*
 * Stores and reads currency rate rows in HS_ArzPrices through Dapper calls on the connection
 * context inherited from GenericRepository. Writes map CurrencyRate properties to the table's
 * columns by parameter name, and the insert hands the new identity back to the entity. Reads share
 * one SELECT that joins each rate to its currency type in HS_Arzha and renames the columns to
 * CurrencyRateDto properties. Single lookups, paged lists and date lookups each narrow that query
 * in their own way. Operation logs go through the base InsertGeneralLogAsync, tagged with the
 * current user code.
 */
using Utils;
using Dapper;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class CurrencyRateRepository : GenericRepository, ICurrencyRateRepository
{
    /// <summary>
    /// The token helper supplies the logged-in user code for log entries, and the translator
    /// supplies the table label written with them.
    /// </summary>
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;
    #region Constructors

    public CurrencyRateRepository(IConnectionContext connectionContext, 
                                      ITokenHelper tokenHelper,
                                      ITranslate translate)
                                  : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    #endregion Constructors

    #region Methods

    public async Task InsertAsync(CurrencyRate entity)
    {
        var sql = $@"INSERT INTO HS_ArzPrices(
   CodeArz,
   PriceInReal, 
   AzDateTime, 
   Tozihat)      
VALUES(
   @CurrencyTypeCode,
   @Rate,
   @FromDateTime,
   @Summary);
SET @Code = SCOPE_IDENTITY();";

        await _connectionContext.ExecuteAsync(sql, 
                                              new DynamicParameters(entity)
                                                 .Output(entity, x => x.Code));
    }

    /// <summary>
    /// Rows are matched on Id using entity.Code; a Code with no row updates nothing and raises no
    /// error here.
    /// </summary>
    public async Task UpdateAsync(CurrencyRate entity)
    {
        var sql = $@"UPDATE HS_ArzPrices
SET CodeArz = @CurrencyTypeCode,
   PriceInReal = @Rate,
   AzDateTime = @FromDateTime,
   Tozihat = @Summary 
WHERE Id = @Code";

        await _connectionContext.ExecuteAsync(sql, 
                                              new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = " DELETE HS_ArzPrices WHERE Id = @Code";

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }
    public async Task<CurrencyRateDto> GetAsync(long code)
    {
        var sql = GetSql(code);

        // Returns null when no rate has that Id, because QueryFirstOrDefault yields the default
        // for an empty result.
        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyRateDto>(sql, new { Code = code });
    }
    public async Task<ResultSet<CurrencyRateDto>> GetAllAsync(string? filter=null, 
                                                               string? sort=null, 
                                                               int pageNo = -1)
    {
        var selectSql = GetSql();

        return await GetAllAsync<CurrencyRateDto>(selectSql, filter, pageNo, sort);
    }
    public async Task<CurrencyRateDto?> GetByCurrencyAndDateAsync(long currencyTypeCode, DateTime date)
    {
        var sql = $@"SELECT 
   CurrencyTypeCode = ArzP.CodeArz,
   CurrencyTypeName = Arz.Name,
   CurrencyTypeDecimalCount = Arz.DecimalCount,
   Rate = ArzP.PriceInReal,
   Summary = ArzP.Tozihat,
   FromDate = ArzP.AzDateTime,
   FromTime = LEFT(CAST(AzDateTime AS time),8),
   Code = ArzP.Id
FROM HS_ArzPrices ArzP 
LEFT JOIN HS_Arzha Arz ON Arz.Code = ArzP.CodeArz
WHERE ArzP.CodeArz = @CurrencyTypeCode
  AND CAST(AzDateTime AS date) <= @Date
ORDER BY AzDateTime DESC, TaTime DESC";

        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyRateDto>(sql, new { Date = date, CurrencyTypeCode = currencyTypeCode });
    }
    public async Task<bool> HasLinkCurrencyTypeAsync(long currencyTypeCode)
    {
        var sql = "SELECT COUNT(*) FROM HS_ArzPrices WHERE CodeArz = @CurrencyTypeCode";

        // True when at least one rate row references the currency type code.
        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { CurrencyTypeCode = currencyTypeCode }) > 0;
    }
    /// <summary>
    /// ثبت لاگ عملیات بر روی موجودیت 
    /// </summary>
    /// <param name="description">شرح عملیات</param>
    /// <param name="operationName">نام عملیات</param>
    /// <param name="keyValue">مقدار جی وی که در جدول اصلی می تواند شامل یک یا چند قلم باشد</param>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // If no one is logged in, LoginInfo?. makes the whole chain null and ?? 0 logs user code
        // 0.
        await InsertGeneralLogAsync(description, operationName,
                             _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0, 
                             keyValue, keyFieldName:"Id", 
                             tableName: _translate.GetValue("نرخ ارز"));
    } 

    /// <summary>
    /// WHERE 1=1 lets the optional Id clause be appended as a plain AND. FromTime keeps the first 8
    /// characters of the time, so 14:30:05.1230000 becomes 14:30:05.
    /// </summary>
    private static string GetSql(long? code=null)
    {
        return $@"SELECT 
   CurrencyTypeCode = ArzP.CodeArz,
   CurrencyTypeName = Arz.Name,
   CurrencyTypeDecimalCount = Arz.DecimalCount,
   Rate = ArzP.PriceInReal,
   Summary = ArzP.Tozihat,
   FromDate = ArzP.AzDateTime,
   FromTime = LEFT(CAST(AzDateTime AS time),8),
   Code = ArzP.Id
FROM HS_ArzPrices ArzP 
LEFT JOIN HS_Arzha Arz ON Arz.Code = ArzP.CodeArz
WHERE 1=1
{(code.HasValue ? "AND ArzP.Id=@Code":"")}";
    }

    #endregion Methods
}
