/*
 * Manages restaurant halls in Res_Hall, their tables in Res_Hall_Table, and two link tables:
 * hall-to-menu in Res_Hall_Menu and hall-to-user in Res_LinkUserHall. Hall insert and update keep
 * those links in step through the private helpers at the end of the file. Update and delete clear
 * the links by hall code before rows are re-added or the hall is removed. A table counts as
 * occupied while a Res_Ordering row for it has StartDate set and EndDate null, and the list and
 * free-count queries use that rule. Most statements build their SQL by putting argument values
 * straight into the text.
 */
using AutoMapper;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;
using static Dapper.SqlMapper;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

internal sealed class HallRepository : GenericRepository, IHallRepository
{
    /// <summary>
    /// Used only by InsertLogAsync to read the logged-in user's code.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public HallRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(Hall entity)
    {
        // When entity.Code is 0 or below, the prepended SET picks the next code as MAX(Code)+1, so
        // an empty table gives 1 and a maximum of 7 gives 8. The Output call below copies that
        // value back into entity.Code, so the link inserts that follow use the new code.
        string sql =
            $"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Res_Hall ) " : "")}" +
            $"\r\nINSERT INTO Res_Hall(\r\n" +
            $"   Code,\r\n" +
            $"   Name,\r\n" +
            $"   IsActive,\r\n" +
            $"   Summary)\r\n" +
            $"VALUES(\r\n" +
            $"   @Code,\r\n" +
            $"   @Name,\r\n" +
            $"   @IsActive,\r\n" +
            $"   @Summary)";

        await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity)
                .Output(entity, x => x.Code));

        //Insert Menu
        if (entity.Menus != null)
        {
            // User links are written only inside the Menus != null branch, so a null Menus also
            // skips the user links.
            foreach (var menu in entity.Menus)
            {
                await InsertMenuAsync(entity.Code, menu.MenuCode);
            }

            foreach (var user in entity.Users)
            {
                await InsertUserAsync(entity.Code, user.UserCode);
            }
        }
    }

    public async Task InsertTableAsync(Hall_Table entity)
    {
        // Generates the code the same way as InsertAsync when Code is 0 or below, but no Output is
        // bound here, so entity.Code keeps its original value after the insert.
        string sql =
            $"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Res_Hall_Table ) " : "")}" +
            $"\r\nINSERT INTO Res_Hall_Table(\r\n" +
            $"   Code,\r\n" +
            $"   HallCode,\r\n" +
            $"   Name,\r\n" +
            $"   Shape,\r\n" +
            $"   IsVertical,\r\n" +
            $"   ChairCount,\r\n" +
            $"   X,\r\n" +
            $"   Y)\r\n" +
            $"VALUES(\r\n" +
            $"   @Code,\r\n" +
            $"   @HallCode,\r\n" +
            $"   @Name,\r\n" +
            $"   @Shape,\r\n" +
            $"   @IsVertical,\r\n" +
            $"   @ChairCount,\r\n" +
            $"   @X,\r\n" +
            $"   @Y)";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task UpdateAsync(Hall entity)
    {
        // Hall rows are keyed by Code, and Code is never updated.
        string sql = $"UPDATE Res_Hall\r\n" +
                    $"SET\r\n" +
                    $"   Name = @Name,\r\n" +
                    $"   IsActive = @IsActive,\r\n" +
                    $"   Summary = @Summary\r\n" +
                    $"WHERE Code = @Code   ";

        await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity));

        //Update
        await DeleteMenuAsync(entity.Code);
        // Both link sets are deleted before re-insertion, so the stored links become exactly those
        // on the entity. If Menus is null, all menu and user links of the hall are removed and
        // none are added back.
        await DeleteUserAsync(entity.Code);

        if (entity.Menus != null)
        {
            foreach (var menu in entity.Menus)
            {
                await InsertMenuAsync(entity.Code, menu.MenuCode);
            }

            foreach (var user in entity.Users)
            {
                await InsertUserAsync(entity.Code, user.UserCode);
            }
        }
    }

    public async Task UpdateTableAsync(Hall_Table entity)
    {
        string sql =
            $"UPDATE Res_Hall_Table\r\n" +
            $"SET\r\n" +
            $"   Name = @Name,\r\n" +
            $"   Shape = @Shape,\r\n" +
            $"   IsVertical = @IsVertical,\r\n" +
            $"   ChairCount = @ChairCount,\r\n" +
            $"   X = @X,\r\n" +
            $"   Y = @Y\r\n" +
            $"WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity));
    }

    /// <summary>
    /// Removes the menu and user links first and then the hall row. Rows in Res_Hall_Table for this
    /// hall are not deleted here; HasLinkTableAsync reports whether any exist.
    /// </summary>
    public async Task DeleteAsync(short code)
    {
        //Delete Menu
        await DeleteMenuAsync(code);

        //Delete User
        await DeleteUserAsync(code);

        string sql = $"DELETE Res_Hall WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteTableAsync(short hallCode, short? tableCode = null)
    {
        // With no tableCode, the AND clause is empty and every table of the hall is deleted.
        string sql = $"DELETE Res_Hall_Table \r\n" +
                    $"WHERE HallCode = {hallCode}\r\n" +
                    $"{(tableCode.HasValue ? $"AND Code = {tableCode}" : "")}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<HallDto> GetAsync(short code)
    {
        string sql = $"SELECT \r\n" +
                    $"   Code,\r\n" +
                    $"   Name,\r\n" +
                    $"   IsActive,\r\n" +
                    $"   Summary\r\n" +
                    $"FROM Res_Hall\r\n" +
                    $"WHERE Code = {code}";

        // Returns null when no hall matches. In that case the menu and user lookups are skipped
        // and null is returned, even though the return type is not nullable.
        var item = await _connectionContext.QueryFirstOrDefaultAsync<HallDto>(sql);

        if (item != null)
        {
            item!.Menus = await GetMenusAsync(code);
            item.Users = await GetUsersAsync(code);
        }

        return item!;
    }

    /// <summary>
    /// Takes a table code and returns Code and Name of every table in the same hall, including that
    /// table, mapped onto HallDto. An unknown table code makes the subquery NULL, which matches no
    /// rows.
    /// </summary>
    public async Task<IEnumerable<HallDto>> GetAllTableByTableCodeAsync(short? code)
    {
        if(code == null)
            return [];

        string sql = $"SELECT Code, Name\r\n" +
                    $"FROM Res_Hall_Table\r\n" +
                    $"WHERE HallCode = (\r\n" +
                    $"    SELECT HallCode\r\n" +
                    $"    FROM Res_Hall_Table\r\n" +
                    $"    WHERE Code = {code}\r\n" +
                    $")";

        return await _connectionContext.QueryAsync<HallDto>(sql);
    }

    public async Task<IEnumerable<HallDto>> GetAllTableByHallCodeAsync(short? hallCode)
    {
        if (hallCode == null)
            return [];

        string sql = $"SELECT Code, Name\r\n" +
                    $"FROM Res_Hall_Table\r\n" +
                    $"WHERE HallCode= {hallCode}        ";

        return await _connectionContext.QueryAsync<HallDto>(sql);
    }

    public async Task<ResultSet<HallHeaderDto>> GetAllAsync(
        bool? isActive,
        short? hallCode = null,
        long? userCode = null)
    {
        // A null userCode is sent as 0. If the user has no hall links, hallsCode is empty and no
        // hall restriction is added, so every hall is listed.
        var hallsUser = await GetAllowedHallUserAsync(userCode??0);
        var hallsCode = hallsUser?.ToList();

        // OUTER APPLY with COUNT(*) always gives one row per hall, so a hall with no tables or no
        // free tables shows 0. A hall-link list of, for example, 2 and 5 adds "AND R.Code IN
        // (2,5)". isActive and hallCode add further filters only when they have a value.
        string sql = $"SELECT \r\n" +
                    $"   R.Code,\r\n" +
                    $"   R.Name,\r\n" +
                    $"   R.IsActive,\r\n" +
                    $"   F.FreeTableCount\r\n" +
                    $"FROM Res_Hall R \r\n" +
                    $"OUTER APPLY (\r\n" +
                    $"   SELECT \r\n" +
                    $"       FreeTableCount = COUNT(*)\r\n" +
                    $"   FROM Res_Hall_Table\r\n" +
                    $"   WHERE 1=1\r\n" +
                    $"       AND Code NOT IN (SELECT TableCode FROM Res_Ordering WHERE StartDate IS NOT NULL AND EndDate IS NULL)\r\n" +
                    $"       AND HallCode = R.Code\r\n" +
                    $") F\r\n" +
                    $"WHERE 1=1   \r\n" +
                    $"{(hallsCode != null && hallsCode.Any() ? " AND R.Code IN (" + string.Join(',', hallsCode!.Select(x => x.Code)) + ") " : "")}\r\n" +
                    $"{(isActive.HasValue ? $" AND R.IsActive = {((bool)isActive).ToInt()}" : "")}\r\n" +
                    $"{(hallCode.HasValue ? $" AND R.Code = {hallCode.Value}" : "")}";

        // The base-class GetAllAsync runs the statement and wraps the rows in a ResultSet.
        return await GetAllAsync<HallHeaderDto>(sql);
    }

    public async Task<IEnumerable<HallSummaryDto>> GetAllSummaryAsync()
    {
        // The INNER JOIN to T1 leaves out active halls that have no tables. FullTableCount counts
        // distinct tables that have an open ordering, where the ordering's invoice is joined to
        // Factor by code and fiscal year, has IsEbtal = 0 and Type = 1. ISNULL turns halls with no
        // such tables into 0.
        string sql = "SELECT H.Code\r\n" +
                    "	,H.Name\r\n" +
                    "	,T1.TableCount\r\n" +
                    "	,FullTableCount = ISNULL(T2.FullTableCount, 0)\r\n" +
                    "FROM Res_Hall H\r\n" +
                    "INNER JOIN (\r\n" +
                    "	SELECT HallCode\r\n" +
                    "		,TableCount = Count(Code)\r\n" +
                    "	FROM Res_Hall_Table\r\n" +
                    "	GROUP BY HallCode\r\n" +
                    "	) T1 ON H.Code = T1.HallCode\r\n" +
                    "LEFT JOIN (\r\n" +
                    "	SELECT HallCode\r\n" +
                    "		,FullTableCount = COUNT(hallcode)\r\n" +
                    "	FROM (\r\n" +
                    "		SELECT t2.HallCode\r\n" +
                    "			,t1.tablecode\r\n" +
                    "		FROM Res_Ordering T1\r\n" +
                    "		INNER JOIN Res_Hall_Table T2 ON T2.Code = T1.TableCode\r\n" +
                    "		INNER JOIN Factor F ON F.Code = T1.InvoiceSerial\r\n" +
                    "			AND F.SalMali = T1.InvoiceFiscalYear\r\n" +
                    "		WHERE F.IsEbtal = 0\r\n" +
                    "			AND Type = 1\r\n" +
                    "			AND StartDate IS NOT NULL\r\n" +
                    "			AND EndDate IS NULL\r\n" +
                    "		GROUP BY T2.HallCode\r\n" +
                    "			,T1.tablecode\r\n" +
                    "		) S\r\n" +
                    "	GROUP BY HallCode\r\n" +
                    "	) T2 ON H.Code = T2.HallCode\r\n" +
                    "WHERE H.IsActive = 1";

        return await _connectionContext.QueryAsync<HallSummaryDto>(sql);
    }

    /// <summary>
    /// The tables of one hall.
    /// </summary>
    public async Task<ResultSet<HallTableDto>> GetTablesAsync(short code)
        => await GetTablesAsync((short?)code);

    /// <summary>
    /// A null code leaves only "WHERE 1=1", which returns the tables of every hall.
    /// </summary>
    public async Task<ResultSet<HallTableDto>> GetTablesAsync(short? code)
    {
        string sql = "SELECT * FROM Res_Hall_Table \r\nWHERE 1=1 \r\n";

        //Where
        sql += code == null ? "" : $"AND HallCode = {code}";

        return await GetAllAsync<HallTableDto>(sql);
    }

    /// <summary>
    /// Uses the same free-table rule as the FreeTableCount column in GetAllAsync, for a single
    /// hall.
    /// </summary>
    public async Task<short> GetFreeTableCountAsync(short hallCode)
    {
        string sql = $"SELECT \r\n" +
                    $"   COUNT(*)\r\n" +
                    $"FROM Res_Hall_Table\r\n" +
                    $"WHERE 1=1\r\n" +
                    $"   AND Code NOT IN (SELECT TableCode FROM Res_Ordering WHERE StartDate IS NOT NULL AND EndDate IS NULL)\r\n" +
                    $"   AND HallCode = {hallCode}";

        return await _connectionContext.ExecuteScalarAsync<short>(sql);
    }

    /// <summary>
    /// The base helpers build the sort from selectedCode and the filter from search over Code and
    /// Name. The query lists only active halls.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        string sort = GetSortCombo(selectedCode, "Name", "Code");

        string filter = GetFilterCombo(search, "Code", "Name");

        string sql = $"SELECT \r\n" +
                    $"   Code,\r\n" +
                    $"   Name\r\n" +
                    $"FROM Res_Hall \r\n" +
                    $"WHERE IsActive = 1";

        return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
    }

    public async Task<bool> IsEntityExistAsync(short code)
    {
        string sql = $"SELECT \r\n" +
                    $"   Count(*)\r\n" +
                    $"FROM Res_Hall \r\n" +
                    $"WHERE Code = {code}";

        // True only when exactly one row has the code, so a duplicated code also gives false.
        return await _connectionContext.ExecuteScalarAsync<short>(sql) == 1;
    }

    public async Task<bool> HasLinkTableAsync(short code)
    {
        string sql = $"SELECT\r\n" +
                    $"   COUNT(*)\r\n" +
                    $"FROM Res_Hall_Table\r\n" +
                    $"WHERE HallCode = {code}";

        return await _connectionContext.ExecuteScalarAsync<short>(sql) > 0;
    }

    public async Task<string> GetNameAsync(short code)
    {
        string sql = $"SELECT Name FROM Res_Hall WHERE Code = {code}";

        // The scalar is null when no hall has the code.
        return await _connectionContext.ExecuteScalarAsync<string>(sql);
    }

    public async Task<string> GetTableNameAsync(short tableCode)
    {
        string sql = $"SELECT Name FROM Res_Hall_Table WHERE Code = {tableCode}";

        return await _connectionContext.ExecuteScalarAsync<string>(sql);
    }

    public async Task<short> GetCodeByTableCodeAsync(short tableCode)
    {
        string sql = $"SELECT HallCode FROM Res_Hall_Table WHERE Code = {tableCode}";

        // Gives 0 when the table code is not found, because no value comes back for the short
        // result.
        return await _connectionContext.ExecuteScalarAsync<short>(sql);
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // The user code is 0 when there is no login info. The record uses "Code" as the key column
        // and the translated hall label as the entity name.
        await InsertGeneralLogAsync(
            description,
            operationName,
            _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
            keyValue,
            "Code",
            _translate.GetValue("سالن "),
            ""
        );
    }

    #region(Helper)
    /// <summary>
    /// Writes one row per call, so a menu listed twice on the entity is linked twice.
    /// </summary>
    private async Task InsertMenuAsync(short code, short menuCode)
    {
        string sql = $"INSERT INTO Res_Hall_Menu(\r\n" +
                    $"   HallCode,\r\n" +
                    $"   MenuCode)\r\n" +
                    $"VALUES(\r\n" +
                    $"   {code},\r\n" +
                    $"   {menuCode})";

        await _connectionContext.ExecuteAsync(sql);
    }

    private async Task DeleteMenuAsync(short code)
    {
        string sql = $"DELETE Res_Hall_Menu WHERE HallCode = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// The inner join to Res_Menu drops links whose menu no longer exists.
    /// </summary>
    private async Task<IEnumerable<ShortCodeNameDto>> GetMenusAsync(short code)
    {
        string sql = $"SELECT \r\n" +
                    $"   Code = H.MenuCode,\r\n" +
                    $"   Name = M.Name\r\n" +
                    $"FROM Res_Hall_Menu H\r\n" +
                    $"INNER JOIN Res_Menu M ON M.Code = H.MenuCode\r\n" +
                    $"WHERE H.HallCode = {code}";

        return await _connectionContext.QueryAsync<ShortCodeNameDto>(sql);
    }


    // add user to hall
    private async Task InsertUserAsync(short code, long userCode)
    {
        string sql = $"INSERT INTO Res_LinkUserHall (\r\n" +
                   $"   UserCode,\r\n" +
                   $"   HallCode) \r\n" +
                   $"VALUES(\r\n" +
                   $"   {userCode},\r\n" +
                   $"   {code}) ";

        await _connectionContext.ExecuteAsync(sql);
    }
    private async Task DeleteUserAsync(short code)
    {
        string sql = $"DELETE FROM Res_LinkUserHall WHERE HallCode = {code} ";

        await _connectionContext.ExecuteAsync(sql);
    }
    /// <summary>
    /// DISTINCT merges duplicate links of the same user. Users missing from LUsers are not
    /// returned.
    /// </summary>
    private async Task<IEnumerable<UserItemDto>> GetUsersAsync(long code)
    {
        string sql = $"SELECT DISTINCT\r\n" +
                  $"   Code = T1.UserCode,\r\n" +
                  $"   Name = T2.UserName,\r\n" +
                  $"   IsAdmin=T2.IsAdminUser\r\n" +
                  $"FROM Res_LinkUserHall T1\r\n" +
                  $"INNER JOIN LUsers T2 ON T2.UserCode = T1.UserCode\r\n" +
                  $"WHERE T1.HallCode = {code}";

        return await _connectionContext.QueryAsync<UserItemDto>(sql);
    }
    /// <summary>
    /// Returns the halls linked to the user, joined through LUsers so only existing users count.
    /// For user code 0 this is usually empty, which makes GetAllAsync skip its hall filter.
    /// </summary>
    private async Task<IEnumerable<HallDto>> GetAllowedHallUserAsync(long userCode)
    {
        string sql = $"SELECT DISTINCT\r\n" +
                  $"   Code = T3.Code,\r\n" +
                  $"   Name = T3.Name           \r\n" +
                  $"FROM Res_LinkUserHall T1\r\n" +
                  $"INNER JOIN Res_Hall T3 ON T3.Code=T1.HallCode\r\n" +
                  $"INNER JOIN LUsers T2 ON T2.UserCode = T1.UserCode\r\n" +
                  $"WHERE T2.UserCode = {userCode}";

        return await _connectionContext.QueryAsync<HallDto>(sql);
    }



    #endregion
}
