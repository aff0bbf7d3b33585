/*
 * Stores and reads fiscal years in HS_SalMali with Dapper, using the connection held by the
 * GenericRepository base. Inserts and updates bind the entity's properties as parameters. The
 * Start_DateM and End_DateM columns take the DateTime values, and Start_Date and End_Date take the
 * GetSystemDate() text of the same dates, written straight into the SQL. Single and list reads
 * share GetSql, which flags the login's CurrentYear as IsCurrent. The list read goes through the
 * base GetAllAsync for filtering, sorting and paging. Other queries check existence, overlap with
 * other years, the year containing today and gaps between consecutive years.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Infrastructure.Utils;
using Dapper;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class FiscalYearRepository(IConnectionContext connectionContext,
                                   ITokenHelper tokenHelper,
                                   ITranslate translate)
                               : GenericRepository(connectionContext), IFiscalYearRepository
{
    /// <summary>
    /// Read by GetSql for the IsCurrent flag and by InsertLogAsync for the acting user's code.
    /// </summary>
    private ITokenHelper _tokenHelper = tokenHelper;
    /// <summary>
    /// Used only to produce the label that InsertLogAsync passes to the general log.
    /// </summary>
    private ITranslate _translate = translate;

    public async Task InsertAsync(FiscalYear entity)
    {
        // DynamicParameters(entity) fills @Code, @Name, @FromDate, @ToDate and @IsActive from the
        // entity properties with those names, and @Name lands in Tozihat.
        string sql = $"""
            INSERT INTO HS_SalMali(
               Code,
               Tozihat,
               Start_DateM,
               End_DateM,
               Start_Date,
               End_Date,
               IsActive)
            VALUES(
               @Code,
               @Name,
               @FromDate,
               @ToDate,
               '{entity.FromDate.GetSystemDate()}',
               '{entity.ToDate.GetSystemDate()}',
               @IsActive)
            """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task UpdateAsync(FiscalYear entity)
    {
        // Code is the match key and is never changed. ExecuteAsync's affected-row count is
        // discarded, so an unknown Code updates nothing and raises no error here.
        string sql = $"""
            UPDATE HS_SalMali 
            SET 
               Tozihat = @Name,
               Start_DateM = @FromDate,
               End_DateM = @ToDate,
               Start_Date = '{entity.FromDate.GetSystemDate()}',
               End_Date =  '{entity.ToDate.GetSystemDate()}',
               IsActive = @IsActive 
            WHERE Code = @Code
            """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(short code)
    {
        string sql = $"DELETE HS_SalMali WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<FiscalYearDto?> GetAsync(short code)
    {
        // Passing code makes GetSql append an AND Code filter. QueryFirstOrDefaultAsync returns
        // null when no row matches.
        string sql = GetSql(code: code);

        return await _connectionContext.QueryFirstOrDefaultAsync<FiscalYearDto?>(sql);
    }

    public async Task<ResultSet<FiscalYearDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1, string? databaseName = null)
    {
        // With databaseName set, the table is read as [name]..HS_SalMali in that database. Filter,
        // sort and the default pageNo of -1 are all applied by the base GetAllAsync.
        string sql = GetSql(databaseName: databaseName);

        return await GetAllAsync<FiscalYearDto>(sql, filter: filter, pageNo: pageNo, sort: sort);
    }

    public async Task<ResultSet<FiscalYearItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null, string? sort = null)
    {
        // The ordering is built from selectedCode against the Code column, and the search filter
        // matches on Code as the value and Name as the display text.
        sort = GetSortCombo(selectedCode: selectedCode, valueName: "Code", displayName: "Code");
        var filter = GetFilterCombo(search: search, valueName: "Code", displayName: "Name");

        string sql = """
            SELECT 
               Code,
               Name = Tozihat,
               ToDate = End_DateM,
               IsActive,
               FromDate = Start_DateM
            FROM HS_SalMali
            WHERE IsActive = 1
            """;

        // Only page 1 is requested, and the SQL itself limits rows to active years before the
        // filter is added.
        var fiscalYearResult = await GetAllAsync<FiscalYearDto>(sql, filter: filter, pageNo: 1, sort: sort);

        // RecordCount is copied from the base query's result, while the items are rebuilt below.
        ResultSet<FiscalYearItemDto> resultSet = new ResultSet<FiscalYearItemDto>
        {
            RecordCount = fiscalYearResult.RecordCount
        };
        List<FiscalYearItemDto> fiscalYearItems = new List<FiscalYearItemDto>();
        foreach (var fiscalYear in fiscalYearResult.Result)
        {
            // The dates are turned into system-date text with the same GetSystemDate() conversion
            // used when writing Start_Date and End_Date. IsActive is not carried into the item.
            fiscalYearItems.Add(new FiscalYearItemDto
            {
                Code = fiscalYear.Code,
                Name = fiscalYear.Name,
                FromDateLocal = fiscalYear.FromDate.GetSystemDate(),
                ToDateLocal = fiscalYear.ToDate.GetSystemDate(),
             
            });
        }

        resultSet.Result = fiscalYearItems;
        return resultSet;
    }

    public async Task<bool> IsEntityExistsAsync(short code)
    {
        // NOLOCK reads without taking shared locks, so uncommitted rows can be counted.
        string sql = $"SELECT COUNT(*) FROM HS_SalMali WITH(NOLOCK) WHERE Code = {code}";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
    }

    /// <summary>
    /// Code &lt;&gt; {code} leaves out the year being edited, so an update is not compared with its
    /// own stored range. All bounds are inclusive, so touching ranges count as overlap. Example: an
    /// existing year spans day 100 to day 464 and a new range spans day 450 to day 815. Day 450
    /// falls inside the existing year, so the count is 1 and the method returns true.
    /// </summary>
    public async Task<bool> IsRangeExistsAsync(short code, DateTime fromDate, DateTime toDate)
    {
        // Three cases are tested: the range covers an existing year, its start falls inside
        // one, or its end falls inside one.
        string sql = $"""
            SELECT COUNT(*) 
            FROM HS_SalMali WITH(NOLOCK) 
            WHERE Code <> {code}
               AND (
                   (@FromDate <= Start_DateM AND @ToDate >= end_dateM) 
                   OR (@fromDate >= Start_DateM AND @fromDate <= end_DateM) 
                   OR (@toDate >= Start_DateM AND @toDate <= end_DateM) 
               )
            """;

        return (await _connectionContext.ExecuteScalarAsync<long>(sql, new { FromDate = fromDate, ToDate = toDate })) > 0;
    }

    public async Task<int> GetCountAsync()
    {
        string sql = "SELECT COUNT(*) FROM HS_SalMali WITH(NOLOCK)";

        return await _connectionContext.ExecuteScalarAsync<int>(sql);
    }

    public async Task<short> GetCurrentAsync()
    {
        // The comparison uses the database server's clock. If no year contains today,
        // ExecuteScalarAsync<short> yields 0. If several do, it takes the first row returned.
        string sql = "SELECT Code FROM HS_SalMali WHERE Start_DateM <= GETDATE() and End_DateM >= GETDATE()";

        return await _connectionContext.ExecuteScalarAsync<short>(sql);
    }

    public async Task<FiscalYearGapDto?> GetGapAsync()
    {
        // Both subqueries number the years by start date, and the join pairs each year with the
        // next one (T1.Rn = T2.Rn - 1). A pair is kept when more than one day separates T1's end
        // from the next start. For example, an end on day 10 and a next start on day 12 give
        // DATEDIFF 2, which counts as a gap, while a start on day 11 gives 1, which does not. The
        // last year has no successor, so its NextStart is NULL and ISNULL turns it into 0, which
        // excludes it.
        string sql = """
            SELECT 
               Name1 = T1.Name,
               Name2 = T2.Name 
            FROM(
               SELECT
            	    Name = Tozihat,
            	    Start_DateM,
            	    End_DateM,
            	    Rn = ROW_NUMBER() OVER (ORDER BY Start_DateM)
               FROM HS_SalMali) T1
            LEFT JOIN (
            	SELECT 
            		Name = Tozihat,
            		NextStart = Start_DateM,
            		Rn = ROW_NUMBER() OVER (ORDER BY Start_DateM)
            	FROM HS_SalMali 
            ) T2 ON T1.Rn = T2.Rn - 1
            WHERE
            ISNULL(DATEDIFF(D,T1.End_DateM ,T2.NextStart),0) > 1
            """;

        return await _connectionContext.QueryFirstOrDefaultAsync<FiscalYearGapDto?>(sql);
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // The user code falls back to -1 when there is no login info or UserCode doesn't convert.
        // "Code" names the key column of the logged record.
        await InsertGeneralLogAsync(
            description,
            operationName,
            _tokenHelper.LoginInfo?.UserCode.ToInt(defaultValue: -1) ?? -1,
            keyValue,
            "Code",
            _translate.GetValue("سال مالی"));
    }

    /// <summary>
    /// A missing CurrentYear becomes 0, so no row is flagged current unless a year has Code 0.
    /// WHERE 1=1 lets the optional code clause start with AND. The two dots after the database name
    /// use the default schema.
    /// </summary>
    private string GetSql(short? code = null, string? databaseName = null)
    {
        return $"""
            SELECT 
               Code,
               Name = Tozihat,
               ToDate = End_DateM,
               IsActive,
               FromDate = Start_DateM,
               IsCurrent = 
                   CASE 
                       WHEN Code = {_tokenHelper.LoginInfo?.CurrentYear ?? 0} THEN CAST(1 AS bit) 
                       ELSE CAST(0 AS bit) 
                   END 
            FROM {(databaseName is null ? string.Empty : $"{QuoteIdentifier(databaseName)}..")}HS_SalMali
            WHERE 1=1
            {(code.HasValue ? $"AND Code = {code}" : "")}
            """;
    }

    /// <summary>
    /// A closing bracket is doubled so the whole name stays one bracketed identifier, for example
    /// a]b becomes [a]]b].
    /// </summary>
    private static string QuoteIdentifier(string name)
    {
        return $"[{name.Replace("]", "]]")}]";
    }
}
