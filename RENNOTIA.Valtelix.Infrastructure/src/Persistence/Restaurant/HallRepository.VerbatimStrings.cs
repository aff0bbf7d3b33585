/*
 * Stores and reads restaurant halls, their tables and the links from each hall to menus and users,
 * by building SQL text and running it with Dapper through the connection context inherited from
 * GenericRepository. Inserting or updating a hall writes the hall row first and then rewrites its
 * menu and user link rows through the private helpers. Deleting a hall removes those link rows
 * before the hall row. GetAsync fills a hall's menus and users with two further queries. The
 * free-table counts treat a table as occupied while it has a Res_Ordering row with a start date
 * and no end date.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

internal sealed class HallRepository : GenericRepository, IHallRepository
{

    #region Declare
    /// <summary>
    /// Used only by InsertLogAsync, which takes the logged-in user's code from the token helper and
    /// the log label from the translator.
    /// </summary>
    private ITokenHelper _tokenHelper;
    private ITranslate _translate;
    #endregion


    #region Constructor
    public HallRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    #endregion


    public async Task InsertAsync(Hall entity)
    {
        // When the entity's code is zero or negative, the batch first sets @Code to one more than
        // the highest stored code, so an empty table gives 1 and a highest code of 7 gives 8.
        // Otherwise the given code is inserted unchanged.
        string sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Res_Hall ) " : "") + @"
INSERT INTO Res_Hall(
   Code,
   Name,
   IsActive,
   Summary)
VALUES(
   @Code,
   @Name,
   @IsActive,
   @Summary)";
        // Code is bound as an output parameter, so a code chosen by the SET is written back to
        // entity.Code before the menu and user links below use it as their hall code.
        await _connectionContext.ExecuteAsync(sql: sql, param: new DynamicParameters(entity).Output(entity, x => x.Code));

        // Menus and users are each inserted only when their list is not null.
        if (entity.Menus != null)
        {
            foreach (var x in entity.Menus)
                await InsertMenuAsync(entity.Code, x.MenuCode);
        }

        if (entity.Users != null)
        {
            foreach (var x in entity.Users)
                await InsertUserAsync(entity.Code, x.UserCode);
        }
    }

    public async Task InsertTableAsync(Hall_Table entity)
    {
        // Uses the same code rule as InsertAsync, with the highest code read from Res_Hall_Table
        // instead.
        string sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Res_Hall_Table ) " : "") + @"
INSERT INTO Res_Hall_Table(
   Code,
   HallCode,
   Name,
   Shape,
   IsVertical,
   ChairCount,
   X,
   Y)
VALUES(
   @Code,
   @HallCode,
   @Name,
   @Shape,
   @IsVertical,
   @ChairCount,
   @X,
   @Y)";
        await _connectionContext.ExecuteAsync(sql: sql, param: new DynamicParameters(entity));
    }

    public async Task UpdateAsync(Hall entity)
    {
        // Code is only the key and is never changed here. If no row matches, nothing is updated,
        // but the link steps below still run.
        string sql = @"UPDATE Res_Hall
SET
   Name = @Name,
   IsActive = @IsActive,
   Summary = @Summary
WHERE Code = @Code   ";
        await _connectionContext.ExecuteAsync(sql: sql, param: new DynamicParameters(entity));

        // Links are replaced as a whole: all menu and user rows of the hall are deleted first,
        // then the given lists are inserted again, so a null list leaves the hall with no links
        // of that kind.
        await DeleteMenuAsync(entity.Code);
        await DeleteUserAsync(entity.Code);
        if (entity.Menus != null)
        {
            foreach (var x in entity.Menus)
                await InsertMenuAsync(entity.Code, x.MenuCode);
        }

        if (entity.Users != null)
        {
            foreach (var x in entity.Users)
                await InsertUserAsync(entity.Code, x.UserCode);
        }
    }

    public async Task UpdateTableAsync(Hall_Table entity)
    {
        // HallCode is not in the SET list, so this update never moves a table to another hall.
        string sql = @"UPDATE Res_Hall_Table
SET
   Name = @Name,
   Shape = @Shape,
   IsVertical = @IsVertical,
   ChairCount = @ChairCount,
   X = @X,
   Y = @Y
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql: sql, param: new DynamicParameters(entity));
    }

    public async Task DeleteAsync(short code)
    {
        // The link rows go first, so no menu or user link is left holding the deleted hall's code.
        await DeleteMenuAsync(code);
        await DeleteUserAsync(code);
        string sql = $"DELETE Res_Hall WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteTableAsync(short hallCode, short? tableCode = null)
    {
        // Without a table code, every table of the hall is deleted. With one, only that table is
        // deleted, and only if it belongs to the given hall.
        string sql = $@"DELETE Res_Hall_Table 
WHERE HallCode = {hallCode}
{(tableCode.HasValue ? $"AND Code = {tableCode}" : "")}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<HallDto> GetAsync(short code)
    {
        string sql = $@"SELECT 
   Code,
   Name,
   IsActive,
   Summary
FROM Res_Hall
WHERE Code = {code}";
        // The result is null when no hall has the code, and in that case menus and users are not
        // loaded.
        var result = await _connectionContext.QueryFirstOrDefaultAsync<HallDto>(sql);
        if (result != null)
        {
            result.Menus = await GetMenusAsync(code);
            result.Users = await GetUsersAsync(code);
        }
        return result;
    }

    public async Task<IEnumerable<HallDto>> GetAllTableByTableCodeAsync(short? code)
    {
        // A null code returns an empty list without querying.
        if (code == null)
            return Enumerable.Empty<HallDto>();


        // The subquery finds the hall of the given table, and the outer query returns every table
        // of that hall, the given one included. Only Code and Name are mapped onto HallDto.
        string sql = $@"SELECT Code, Name
FROM Res_Hall_Table
WHERE HallCode = (
    SELECT HallCode
    FROM Res_Hall_Table
    WHERE Code = {code}
)";
        return await _connectionContext.QueryAsync<HallDto>(sql);
    }

    public async Task<IEnumerable<HallDto>> GetAllTableByHallCodeAsync(short? hallCode)
    {
        // A null hall code returns an empty list without querying.
        if (hallCode == null)
            return Enumerable.Empty<HallDto>();


        string sql = $@"SELECT Code, Name
FROM Res_Hall_Table
WHERE HallCode= {hallCode}        ";

        return await _connectionContext.QueryAsync<HallDto>(sql);
    }

    public async Task<ResultSet<HallHeaderDto>> GetAllAsync(bool? isActive, short? hallCode = null, long? userCode = null)
    {
        // A null user code becomes 0 and is looked up like any other code.
        var lstHall = (await GetAllowedHallUserAsync(userCode.GetValueOrDefault())).ToList();
        // The IN filter is added only when the user has linked halls, so a user with none sees
        // every hall. Links to halls 2 and 5 add "AND R.Code IN (2,5)". All filters are joined
        // with AND, so hallCode 3 with those links returns no rows. FreeTableCount counts the
        // hall's tables that have no open ordering.
        string sql = $@"SELECT 
   R.Code,
   R.Name,
   R.IsActive,
   F.FreeTableCount
FROM Res_Hall R 
OUTER APPLY (
   SELECT 
       FreeTableCount = COUNT(*)
   FROM Res_Hall_Table
   WHERE 1=1
       AND Code NOT IN (SELECT TableCode FROM Res_Ordering WHERE StartDate IS NOT NULL AND EndDate IS NULL)
       AND HallCode = R.Code
) F
WHERE 1=1   
{(lstHall != null && lstHall.Any() ? " AND R.Code IN (" + string.Join(',', lstHall.Select(x => x.Code)) + ") " : "")}
{(isActive.HasValue ? @$" AND R.IsActive = {isActive.ToInt()}" : "")}
{(hallCode.HasValue ? $" AND R.Code = {hallCode.Value}" : "")}";

        return await GetAllAsync<HallHeaderDto>(sql);
    }

    public async Task<IEnumerable<HallSummaryDto>> GetAllSummaryAsync()
    {
        // The inner join on T1 leaves out halls that have no tables. FullTableCount counts a
        // hall's tables that have an open ordering whose Factor row has IsEbtal 0 and matches Type
        // = 1. Grouping by hall and table first means two open orderings on one table count once.
        // ISNULL turns a hall with no such tables into 0.
        string sql = $@"SELECT H.Code
	,H.Name
	,T1.TableCount
	,FullTableCount = ISNULL(T2.FullTableCount, 0)
FROM Res_Hall H
INNER JOIN (
	SELECT HallCode
		,TableCount = Count(Code)
	FROM Res_Hall_Table
	GROUP BY HallCode
	) T1 ON H.Code = T1.HallCode
LEFT JOIN (
	SELECT HallCode
		,FullTableCount = COUNT(hallcode)
	FROM (
		SELECT t2.HallCode
			,t1.tablecode
		FROM Res_Ordering T1
		INNER JOIN Res_Hall_Table T2 ON T2.Code = T1.TableCode
		INNER JOIN Factor F ON F.Code = T1.InvoiceSerial
			AND F.SalMali = T1.InvoiceFiscalYear
		WHERE F.IsEbtal = 0
			AND Type = 1
			AND StartDate IS NOT NULL
			AND EndDate IS NULL
		GROUP BY T2.HallCode
			,T1.tablecode
		) S
	GROUP BY HallCode
	) T2 ON H.Code = T2.HallCode
WHERE H.IsActive = 1";
        return await _connectionContext.QueryAsync<HallSummaryDto>(sql);
    }

    public async Task<ResultSet<HallTableDto>> GetTablesAsync(short code)
    {
        string sql = $@"SELECT * FROM Res_Hall_Table WHERE HallCode = {code}";

        return await GetAllAsync<HallTableDto>(sql);
    }

    public async Task<short> GetFreeTableCountAsync(short hallCode)
    {
        // Uses the same free rule as GetAllAsync. For example, a hall with 5 tables, 2 of them in
        // open orderings, returns 3.
        var sql = $@"SELECT 
   COUNT(*)
FROM Res_Hall_Table
WHERE 1=1
   AND Code NOT IN (SELECT TableCode FROM Res_Ordering WHERE StartDate IS NOT NULL AND EndDate IS NULL)
   AND HallCode = {hallCode}";
        return await _connectionContext.ExecuteScalarAsync<short>(sql);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sortSql = GetSortCombo(selectedCode, "Name", "Code");
        var filterSql = GetFilterCombo(search, "Code", "Name");
        string sql = @"SELECT 
   Code,
   Name
FROM Res_Hall 
WHERE IsActive = 1";
        // Only active halls are offered. The search filter and the sort built from selectedCode
        // are passed to the base GetAllAsync together with the base query.
        return await GetAllAsync<CodeNameModel>(sql, filterSql, 1, sortSql);
    }

    public async Task<bool> IsEntityExistAsync(short code)
    {
        string sql = $@"SELECT 
   Count(*)
FROM Res_Hall 
WHERE Code = {code}";
        // Returns true only when the count is exactly 1.
        return await _connectionContext.ExecuteScalarAsync<short>(sql) == 1;
    }

    public async Task<bool> HasLinkTableAsync(short code)
    {
        string sql = $@"SELECT
   COUNT(*)
FROM Res_Hall_Table
WHERE HallCode = {code}";
        // Any table in the hall makes this true. Callers can use it to check a hall before
        // DeleteAsync, which does not remove tables.
        return await _connectionContext.ExecuteScalarAsync<short>(sql) > 0;
    }

    public async Task<string?> GetNameAsync(short code)
    {
        string sql = $@"SELECT Name FROM Res_Hall WHERE Code = {code}";
        // Returns null when no hall has the code.
        return await _connectionContext.ExecuteScalarAsync<string>(sql);
    }

    public async Task<string?> GetTableNameAsync(short tableCode)
    {
        string sql = $@"SELECT Name FROM Res_Hall_Table WHERE Code = {tableCode}";
        return await _connectionContext.ExecuteScalarAsync<string>(sql);
    }

    public async Task<short> GetCodeByTableCodeAsync(short tableCode)
    {
        string sql = $@"SELECT HallCode FROM Res_Hall_Table WHERE Code = {tableCode}";
        // Dapper returns default(short), which is 0, when no table has the code.
        return await _connectionContext.ExecuteScalarAsync<short>(sql);
    }

    /// <summary>
    /// When there is no login info, the log is written with user code 0.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
        => await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0, keyValue, "Code", _translate.GetValue("سالن "), "");


    #region Helpers  
    /// <summary>
    /// ایجاد لینک منو با سالن
    /// </summary>
    private async Task InsertMenuAsync(short code, short menuCode)
    {
        // Nothing here stops the same menu being linked twice if it appears twice in the list.
        string sql = $@"INSERT INTO Res_Hall_Menu(
   HallCode,
   MenuCode)
VALUES(
   {code},
   {menuCode})";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// حذف تمامی منوهایی که به این سالن متصل هستند
    /// </summary>
    private async Task DeleteMenuAsync(short code)
    {
        // UpdateAsync runs this before reinserting links, and DeleteAsync runs it before deleting
        // the hall row.
        string sql = $@"DELETE Res_Hall_Menu WHERE HallCode = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// لیست منوهایی که به این سالن متصل هستند
    /// </summary>
    private async Task<IEnumerable<ShortCodeNameDto>> GetMenusAsync(short code)
    {
        // The inner join drops links whose menu no longer exists in Res_Menu.
        string sql = $@"SELECT 
   Code = H.MenuCode,
   Name = M.Name
FROM Res_Hall_Menu H
INNER JOIN Res_Menu M ON M.Code = H.MenuCode
WHERE H.HallCode = {code}";
        return await _connectionContext.QueryAsync<ShortCodeNameDto>(sql);
    }

    /// <summary>
    /// ایجاد لینک کاربر با سالن
    /// </summary>
    private async Task InsertUserAsync(short code, long userCode)
    {
        // The values are written in UserCode, HallCode column order, which is the reverse of the
        // parameter order.
        string sql = $@"INSERT INTO Res_LinkUserHall (
   UserCode,
   HallCode) 
VALUES(
   {userCode},
   {code}) ";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// حذف تمامی کاربرانی که به این سالن متصل هستند
    /// </summary>
    private async Task DeleteUserAsync(short code)
    {
        // UpdateAsync runs this before reinserting links, and DeleteAsync runs it before deleting
        // the hall row.
        string sql = $@"DELETE FROM Res_LinkUserHall WHERE HallCode = {code} ";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// لیست کاربرانی که به این سالن متصل هستند
    /// </summary>
    private async Task<IEnumerable<UserItemDto>> GetUsersAsync(long code)
    {
        // DISTINCT lists a user once even if the hall is linked to that user more than once. Links
        // to users missing from LUsers are dropped by the inner join.
        string sql = $@"SELECT DISTINCT
   Code = T1.UserCode,
   Name = T2.UserName,
   IsAdmin=T2.IsAdminUser
FROM Res_LinkUserHall T1
INNER JOIN LUsers T2 ON T2.UserCode = T1.UserCode
WHERE T1.HallCode = {code}";
        return await _connectionContext.QueryAsync<UserItemDto>(sql);
    }

    private async Task<IEnumerable<HallDto>> GetAllowedHallUserAsync(long userCode)
    {
        // DISTINCT lists each hall once per user. The result only decides which hall codes
        // GetAllAsync filters on, and an empty result turns that filter off.
        string sql = $@"SELECT DISTINCT
   Code = T3.Code,
   Name = T3.Name           
FROM Res_LinkUserHall T1
INNER JOIN Res_Hall T3 ON T3.Code=T1.HallCode
INNER JOIN LUsers T2 ON T2.UserCode = T1.UserCode
WHERE T2.UserCode = {userCode}";
        return await _connectionContext.QueryAsync<HallDto>(sql);
    }

    #endregion

}
