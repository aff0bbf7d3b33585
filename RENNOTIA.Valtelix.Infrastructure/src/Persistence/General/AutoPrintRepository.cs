/*
 * Stores and reads auto-print printer settings in the Gn_AutoPrint table through Dapper over the
 * shared connection context inherited from GenericRepository. Inserts and updates bind the
 * entity's own properties as parameters, and the insert writes the new identity back to the
 * entity. Single and paged reads both hand their DTOs to LoadUsersAsync, which runs one extra
 * query on Gn_AutoPrintUsers and fills each DTO's Users list in place.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class AutoPrintRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IAutoPrintRepository
{
    /// <summary>
    /// Code is not in the column list, so the database assigns it; SCOPE_IDENTITY returns the
    /// identity from this same statement batch.
    /// </summary>
    public async Task InsertAsync(Domain.Entities.General.AutoPrint entity)
    {
        var sql = $@" Insert Into Gn_AutoPrint ( Name, 
                                                        PrintType, 
                                                        ReportCode, 
                                                        PrinterName, 
                                                        PrintCount, 
                                                        HallCode,
                                                        SaleModelCode,
                                                        Tozihat ) Values (
                                                        @Name, 
                                                        @PrintType, 
                                                        @ReportCode, 
                                                        @PrinterName, 
                                                        @PrintCount, 
                                                        @HallCode,
                                                        @SaleModelCode,
                                                        @Tozihat );
                                                        SET @Code = SCOPE_IDENTITY();";

        // Writes the generated Code back into entity.Code once the statement has run.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(Domain.Entities.General.AutoPrint entity)
    {
        // Rows are matched on Code alone; if no row has that Code, nothing changes and no error is
        // raised here.
        var sql = $@"Update Gn_AutoPrint Set Name=@Name, 
                        PrintType=@PrintType, 
                        ReportCode=@ReportCode, 
                        PrinterName=@PrinterName, 
                        PrintCount=@PrintCount, 
                        HallCode=@HallCode,
                        SaleModelCode=@SaleModelCode,
                        Tozihat=@Tozihat
Where Code=@Code ";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Only the Gn_AutoPrint row is deleted here; its Gn_AutoPrintUsers rows are not touched by
    /// this method.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        var sql = $@"DELETE FROM Gn_AutoPrint WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// When printType is given, a printer of another type yields null, the same as a missing code.
    /// </summary>
    public async Task<AutoPrintDto?> GetAsync(long code, int? printType = null)
    {
        // The PrintType condition is added only when printType has a value, so a null printType
        // matches any type.
        string sql = $@"{GetSql()}
WHERE Code = {code}
{(printType.HasValue ? $"AND PrintType = {printType}" : "")}";

        AutoPrintDto? result = await _connectionContext.QueryFirstOrDefaultAsync<AutoPrintDto?>(sql);

        if (result is not null)
        {
            // The single result is wrapped in a one-item list so it can share the bulk
            // user-loading path.
            await LoadUsersAsync(new List<AutoPrintDto>(1) { result });
        }

        return result;
    }

    public async Task<ResultSet<AutoPrintDto>> GetAllAsync(int? printType = null,
        string? filter = null, string? sort = null, int pageNo = -1)
    {
        sort ??= "Code";
        // WHERE 1=1 lets the optional PrintType clause always begin with AND, whether or not it is
        // present.
        var sql = GetSql() + $@"
WHERE 1=1
{(printType.HasValue ? $"AND PrintType = {printType}" : "")}";

        // Filtering, paging and ordering are left to the base GetAllAsync, which gets pageNo
        // unchanged (default -1).
        var result = await GetAllAsync<AutoPrintDto>(sql, filter, pageNo, sort);

        // Users are filled in on the DTO objects themselves, so this also updates the items held
        // by result.
        await LoadUsersAsync(result?.Result?.ToList() ?? new List<AutoPrintDto>());

        return result;
    }

    public async Task<IEnumerable<int>> GetPrinterCodesAsync(AutoPrintType type)
    {
        // The enum is turned into its integer form with ToInt before it goes into the PrintType
        // comparison.
        var sql = $@"SELECT Code FROM Gn_AutoPrint WHERE PrintType = {type.ToInt()}";

        return await _connectionContext.QueryAsync<int>(sql);
    }

    /// <summary>
    /// Select * maps columns onto AutoPrintDto by name, so the DTO's property names must match the
    /// table's column names.
    /// </summary>
    private string GetSql() => $@"Select * From Gn_AutoPrint";

    /// <summary>
    /// Holds one row of the printer-to-user link table read by LoadUsersAsync.
    /// </summary>
    private sealed class AutoPrintUserMapDto
    {
        public long GnAutoPrintCode { get; set; }
        public int UserCode { get; set; }
    }

    /// <summary>
    /// Sets Users on every item, using an empty list when a printer has no users, so callers never
    /// see null there. The empty-input check is needed because an empty IN () list is invalid SQL.
    /// </summary>
    private async Task LoadUsersAsync(List<AutoPrintDto> autoPrints)
    {
        if (autoPrints == null || autoPrints.Count == 0)
            return;

        // Distinct keeps the IN list short when the same printer appears more than once.
        var codes = autoPrints
            .Select(x => x.Code)
            .Distinct()
            .ToList();

        string sql = $@"SELECT GnAutoPrintCode, UserCode
FROM Gn_AutoPrintUsers
WHERE GnAutoPrintCode IN ({codes.Join(",")})";

        var rows = await _connectionContext.QueryAsync<AutoPrintUserMapDto>(sql);

        // Duplicate link rows collapse to one user per printer: rows (5,1), (5,1) and (5,2) give 5
        // → [1, 2].
        var usersMap = rows
            .GroupBy(x => x.GnAutoPrintCode)
            .ToDictionary(
                x => x.Key,
                x => x.Select(y => y.UserCode).Distinct().ToList()
            );

        foreach (var item in autoPrints)
        {
            // Items that share a Code get the same list instance from the dictionary, so changing
            // one item's Users also changes the other's.
            item.Users = usersMap.TryGetValue(item.Code, out var users) ? users : new List<int>();
        }
    }
}
