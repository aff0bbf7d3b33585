/*
 * Maintains currency types in HS_Arzha with Dapper calls on the inherited connection context.
 * Inserts pick the next code themselves rather than relying on an identity column. Updates that
 * mark a type as base clear the flag on every other row. Reads build on one SELECT that can be
 * narrowed by code or by base flag, or pointed at another database's table; it feeds single
 * lookups, the paged list and the base-currency lookup, while a lighter query feeds the item list.
 * Operation logs go through the base InsertGeneralLogAsync.
 */
using Utils;
using Dapper;
using System.Data;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class CurrencyTypeRepository : GenericRepository, ICurrencyTypeRepository
{
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;
    #region Constructors

    public CurrencyTypeRepository(IConnectionContext connectionContext, 
                                      ITokenHelper tokenHelper,
                                      ITranslate translate)
                                  : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    #endregion Constructors

    #region Methods

    public async Task InsertAsync(CurrencyType entity)
    {
        // The next code is the current maximum plus one, or 1 on an empty table because ISNULL
        // turns a NULL MAX into 0; for example, codes 1, 2 and 7 give 8. The Output mapping then
        // writes @Code back to entity.Code.
        var sql = $@"SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM HS_Arzha )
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
   @TaxEquivalentCode)";

        await _connectionContext.ExecuteAsync(sql, 
                                               new DynamicParameters(entity)
                                                     .Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(CurrencyType entity)
    {
        var sql = $@"UPDATE HS_Arzha 
SET Name = @Name,  
   IsBase_currency = @IsBase, 
   DecimalCount = @DecimalCount,      
   Tozihat = @Summary,
   TaxEquivalentCode = @TaxEquivalentCode
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, 
                                              new DynamicParameters(entity));

        // Runs after the row update, so the reset, which skips this code, leaves this currency as
        // the only base one.
        if (entity.IsBase)
        {
            await ResetBaseCurrencyAsync(entity.Code);
        }
    }
    public async Task DeleteAsync(long code)
    {
        var sql = " DELETE HS_Arzha WHERE code = @Code ";

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }
    public async Task<CurrencyTypeDto> GetAsync(long code)
    {
        var sql = GetSql(code);

        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyTypeDto>(sql, new { Code = code });

    }

    /// <summary>
    /// Returns the row flagged as base, or null when none is. When a database name is given, the
    /// same query reads that database's HS_Arzha.
    /// </summary>
    public async Task<CurrencyTypeDto> GetBaseAsync(string? databaseName=null)
    {
        var sql = GetSql(isBaseCurrency:true, databaseName: databaseName);

        return await _connectionContext.QueryFirstOrDefaultAsync<CurrencyTypeDto>(sql);
    }

    public async Task<ResultSet<CurrencyTypeDto>> GetAllAsync(string? filter=null, 
                                                               string? sort=null,
                                                               int pageNo = -1)
    {
        var selectSql = GetSql();

        return await GetAllAsync<CurrencyTypeDto>(selectSql, filter,
                                                  pageNo, sort);
    } 
    /// <summary>
    /// Item lists use a reduced column set. The sort and filter come from base helpers built from
    /// the selected code and the search text, and the page is fixed to 1.
    /// </summary>
    public async Task<ResultSet<CurrencyTypeItemDto>> GetItemsAsync(string? search = null, string? selectedCode=null)
    {
        var sort = GetSortCombo(selectedCode, "Name", "Code");
        var filter = GetFilterCombo(search, "Code", "Name");

        var sql = $@"SELECT 
   Code,
   Name,
   DecimalCount,
   IsBase = IsBase_currency
FROM HS_Arzha ";

        return await GetAllAsync<CurrencyTypeItemDto>(sql, filter, pageNo:1, sort);
    }
    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql = "SELECT COUNT(*) FROM HS_Arzha WHERE Code = @Code";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Code = code }) > 0;
    }
    /// <summary>
    /// True when a currency type with the code of the given one exists.
    /// </summary>
    public async Task<bool> IsExiteAsync(CurrencyTypeDto currencyType, CancellationToken cancellationToken = default)
    {
        return await IsEntityExistsAsync(currencyType.Code);
    }

    /// <summary>
    /// ثبت لاگ عملیات بر روی موجودیت 
    /// </summary>
    /// <param name="description">شرح عملیات</param>
    /// <param name="operationName">نام عملیات</param>
    /// <param name="keyValue">مقدار جی وی که در جدول اصلی می تواند شامل یک یا چند قلم باشد</param>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // Logs user code 0 when no login info is present, since LoginInfo?. makes the whole chain
        // null.
        await InsertGeneralLogAsync(description, operationName,
                             _tokenHelper.LoginInfo?.UserCode.ToInt(-1)??0, 
                             keyValue, keyName:"Code", 
                             tblName: _translate.GetValue("نوع ارز"));
    }
    #endregion Methods
    #region Private Methods
    private async Task ResetBaseCurrencyAsync(long code)
    {
        // Every row except @Code is cleared; the given row keeps the flag that the update set.
        var sql = " UPDATE [HS_Arzha] SET [IsBase_currency] = 0 WHERE code <> @Code ";

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }
    /// <summary>
    /// A non-empty databaseName qualifies the table as database..HS_Arzha, which uses that
    /// database's default schema. ISNULL(IsBase_currency,0) = 1 counts a NULL flag as not base.
    /// Clauses are appended after WHERE 1=1 only for the arguments given.
    /// </summary>
    private static string GetSql(long? code=null, bool? isBaseCurrency=null, string? databaseName=null)
    {
        return $@"SELECT 
   Code,
   Name,
   Summary = Tozihat,
   IsBase = IsBase_currency,
   DecimalCount,
   TaxEquivalentCode
FROM {(databaseName.IsNotEmpty()? databaseName + ".." : "")}HS_Arzha  
WHERE 1=1
{(code.HasValue ? "AND Code=@Code" : "")}
{(isBaseCurrency.ToBool() ? "AND ISNULL(IsBase_currency,0) = 1" : "")}";
    }
    #endregion Private Methods
}
