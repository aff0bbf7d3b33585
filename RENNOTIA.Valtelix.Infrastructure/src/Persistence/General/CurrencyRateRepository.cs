/*
 * Stores and reads currency rate rows in HS_ArzPrices with Dapper, over the connection context
 * inherited from GenericRepository. Writes bind the CurrencyRate entity's properties by name as
 * SQL parameters. Reads join HS_Arzha to get the currency's name and decimal count, and project
 * the result into CurrencyRateDto. GetAsync and GetAllAsync share the SELECT built by GetSql, and
 * GetByCurrencyAndDateAsync picks the rate in force on a given day. InsertLogAsync passes audit
 * entries to the base class along with the current user.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using System;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class CurrencyRateRepository : GenericRepository, ICurrencyRateRepository
{
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CurrencyRateRepository(
        IConnectionContext connectionContext,  
        ITokenHelper tokenHelper,
        ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(CurrencyRate entity)
    {
        // Each @ name is a CurrencyRate property bound by DynamicParameters(entity), so renaming a
        // property breaks its parameter.
        string sql = $"""
            INSERT INTO HS_ArzPrices(
               CodeArz,
               PriceInReal, 
               AzDateTime, 
               Tozihat)      
            VALUES(
               @CurrencyTypeCode,
               @Rate,
               @FromDateTime,
               @Summary);
            SET @Code = SCOPE_IDENTITY();
            """;

        // The new identity is assigned to @Code; Code is bound as an output parameter and copied
        // back into entity.Code after the call.
        await _connectionContext.ExecuteAsync(sql,
            new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(CurrencyRate entity)
    {
        // The row is matched by its Id column against entity.Code, the value that Insert read back
        // from SCOPE_IDENTITY.
        string sql = $"""
            UPDATE HS_ArzPrices
            SET CodeArz = @CurrencyTypeCode,
               PriceInReal = @Rate,
               AzDateTime = @FromDateTime,
               Tozihat = @Summary 
            WHERE Id = @Code
            """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        string sql = $""" 
            DELETE HS_ArzPrices WHERE Id = @Code
            """;

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }

    public async Task<CurrencyRateDto?> GetAsync(long code)
    {
        // Given a code, GetSql appends the Id filter; the value is bound as @Code and is not
        // written into the SQL text. When nothing matches, the result is null.
        string sql = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyRateDto?>(sql, new { Code = code });
    }

    public async Task<ResultSet<CurrencyRateDto>> GetAllAsync(
        string? filter = null, string? sort = null, int pageNo = -1)
    {
        string sql = GetSql();
        return await GetAllAsync<CurrencyRateDto>(sql, filter, pageNo, sort);
    }

    public async Task<CurrencyRateDto?> GetByCurrencyAndDateAsync(long currencyTypeCode, DateTime date)
    {
        // Only the date part of AzDateTime is compared, so a rate stamped at any time on the
        // requested day still counts. Sorting newest first makes the first row the rate in force.
        // With rates on day 1 and day 10, a request for day 5 returns the day 1 row, and a request
        // before day 1 returns null.
        string sql = $"""
                SELECT 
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
                ORDER BY AzDateTime DESC, TaTime DESC
                """;

        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyRateDto?>(sql, new { CurrencyTypeCode = currencyTypeCode, Date = date });

    }

    public async Task<bool> HasLinkCurrencyTypeAsync(long currencyTypeCode)
    {
        string sql = $"""
                SELECT COUNT(*) FROM HS_ArzPrices WHERE CodeArz = @CurrencyTypeCode
                """;

        // A count above zero means at least one rate row refers to this currency type.
        return (await _connectionContext.ExecuteScalarAsync<long>(sql, new { CurrencyTypeCode = currencyTypeCode })) > 0;
    }

    public async Task InsertLogAsync( 
        string description, string operationName, string keyValue)
    {
        // Without login info the ?. yields null, so the logged user code becomes 0; rate entries
        // are keyed by the "Id" column.
        await InsertGeneralLogAsync(
            description, operationName,
            _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
            keyValue, "Id", _translate.GetValue("نرخ ارز"));
    }

    /// <summary>
    /// WHERE 1=1 lets the optional Id filter be appended as a plain AND clause. FromTime keeps the
    /// first eight characters of the time, so 14:30:05.1234567 becomes 14:30:05.
    /// </summary>
    private static string GetSql(long? code = null)
    { 
        return $"""
                SELECT 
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
                {(code.HasValue? "AND ArzP.Id=@Code": "")}
                """;
 
    }

}
