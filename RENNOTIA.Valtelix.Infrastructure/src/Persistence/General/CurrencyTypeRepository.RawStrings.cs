/*
 * Maintains currency types in HS_Arzha, binding entity properties by name through Dapper. Saving a
 * type flagged as base, on insert or on update, clears the flag on every other row through
 * ResetBaseCurrencyAsync. New codes are computed in SQL as one more than the current maximum and
 * copied back into the entity. Reads go through GetSql, which can filter by code or by the base
 * flag, and can read the table from another database by name. GetItemsAsync returns a shorter
 * column list with its filter and ordering built by base-class helpers.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using System;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class CurrencyTypeRepository : GenericRepository, ICurrencyTypeRepository
{
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CurrencyTypeRepository(
        IConnectionContext connectionContext,  
        ITokenHelper tokenHelper,
        ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(CurrencyType entity)
    {
        // ISNULL makes the first code 1 on an empty table; if the highest code is 7, the new row
        // gets 8, and that value is returned into entity.Code through the output binding.
        string sql = $"""
            SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM HS_Arzha )
            INSERT INTO [HS_Arzha](
               Code,
               Name,       
               IsBase_currency,
               DecimalCount,
               Tozihat,
               TaxEquivalentCode)         
            VALUES(
               @Code,
               @Name,      
               @IsBase,
               @DecimalCount,
               @Summary,
               @TaxEquivalentCode)
            """;

        await _connectionContext.ExecuteAsync(sql,
            new DynamicParameters(entity).Output(entity, x => x.Code));

        // The reset runs after the insert so that entity.Code already holds the new code; calling
        // it earlier would exclude whatever code the entity held before the insert.
        if (entity.IsBase)
            await ResetBaseCurrencyAsync(entity.Code);
    }

    public async Task UpdateAsync(CurrencyType entity)
    {
        string sql = $"""
            UPDATE HS_Arzha 
            SET Name = @Name,  
               IsBase_currency = @IsBase, 
               DecimalCount = @DecimalCount,      
               Tozihat = @Summary,
               TaxEquivalentCode = @TaxEquivalentCode
            WHERE Code = @Code
            """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

        // After saving a row as base, every other row is cleared so only this one stays base.
        // Insert does the same clearing when it adds a base currency.
        if (entity.IsBase)
            await ResetBaseCurrencyAsync(entity.Code);
    }

    public async Task DeleteAsync(long code)
    {
        string sql = $""" 
            DELETE HS_Arzha WHERE code = @Code 
            """;

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }

    public async Task<CurrencyTypeDto?> GetAsync(long code)
    {
        string sql = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyTypeDto?>(sql, new { Code = code });
    }

    public async Task<CurrencyTypeDto?> GetBaseAsync(string? databaseName = null)
    {
        // GetSql adds the base-flag filter and treats a null flag as 0. When databaseName is
        // given, the table is read as databaseName..HS_Arzha. The call returns the first base row,
        // or null if there is none.
        string sql = GetSql(isBaseCurrency: true, databaseName: databaseName);
        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyTypeDto?>(sql);
    }

    public async Task<ResultSet<CurrencyTypeDto>> GetAllAsync(
        string? filter = null, string? sort = null, int pageNo = -1)
    {
        string sql = GetSql();
        return await GetAllAsync<CurrencyTypeDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CurrencyTypeItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        // The ordering and filter text come from base-class helpers given selectedCode and search;
        // the query always asks for page 1.
        string orderBy = GetSortCombo(selectedCode, "Name", "Code");
        string whereClause = GetFilterCombo(search, "Code", "Name");

        string sql = $"""
            SELECT 
               Code,
               Name,
               DecimalCount,
               IsBase = IsBase_currency
            FROM HS_Arzha 
            """;

        return await GetAllAsync<CurrencyTypeItemDto>(sql, whereClause, 1, orderBy);
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        string sql = $"""
                SELECT COUNT(*) FROM HS_Arzha WHERE Code = @Code
                """;

        // At least one row with this code means the currency type exists.
        return (await _connectionContext.ExecuteScalarAsync<long>(sql, new { Code = code })) > 0;
    }

    public async Task InsertLogAsync( 
        string description, string operationName, string keyValue)
    {
        // This follows the same audit path as rates, but the key column is "Code"; with no login
        // info the user code is 0.
        await InsertGeneralLogAsync(
            description, operationName,
            _tokenHelper.LoginInfo?.UserCode.ToInt(-1)?? 0,
            keyValue, "Code", _translate.GetValue("نوع ارز"));
    }

    /// <summary>
    /// Clears the base flag on all rows except the given code; that row's own flag is left as it
    /// was saved.
    /// </summary>
    private async Task ResetBaseCurrencyAsync(long code)
    {
        string sql = $""" 
            UPDATE [HS_Arzha] SET [IsBase_currency] = 0 WHERE code <> @Code 
            """;

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }

    private static string GetSql(long? code = null,
        bool? isBaseCurrency = null, string? databaseName = null)
    {
        return $"""
                SELECT 
                   Code,
                   Name,
                   Summary = Tozihat,
                   IsBase = IsBase_currency,
                   DecimalCount,
                   TaxEquivalentCode
                FROM {(databaseName.IsNotEmpty() ? databaseName + ".." : "")}HS_Arzha  
                WHERE 1=1
                {(code.HasValue ? "AND Code=@Code" : "")}
                {(isBaseCurrency.ToBool() ? "AND ISNULL(IsBase_currency,0) = 1" : "")}
                """;
    }

}
