using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

/// <summary>
/// Monthly performance of personnel in PersonnelPerformance: one row per personnel, workshop,
/// year-month (yyyyMM) and type, where the type is a wage factor of HD_RevenueTypes. Reads join the
/// personnel, workshop, treaty row and wage factor names for display.
/// </summary>
internal sealed class PersonnelPerformanceRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext),
    IPersonnelPerformanceRepository
{
    /// <summary>
    /// A code of zero or less is replaced by one more than the current maximum, or 1 on an empty
    /// table; the Output binding copies that code back onto the entity after the insert.
    /// </summary>
    public async Task InsertAsync(PersonnelPerformance entity)
    {
        var sql = (entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM PersonnelPerformance ) " : "") +
                  """
                  INSERT INTO PersonnelPerformance(
                     Code,
                     PersonnelCode,
                     WorkshopCode,
                     TreatyRowCode,
                     YearMonth,
                     Type,
                     Minute,
                     Hour,
                     Day,
                     Amount) 
                  VALUES (
                     @Code,
                     @PersonnelCode,
                     @WorkshopCode,
                     @TreatyRowCode,
                     @YearMonth,
                     @Type,
                     @Minute,
                     @Hour,
                     @Day,
                     @Amount)
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// Each record is inserted in turn, so each gets the next code.
    /// </summary>
    public async Task InsertAsync(IEnumerable<PersonnelPerformance> entities)
    {
        foreach (var entity in entities)
        {
            await InsertAsync(entity);
        }
    }

    /// <summary>
    /// Code is the key and is never changed by an update.
    /// </summary>
    public async Task UpdateAsync(PersonnelPerformance entity)
    {
        var sql = """
                  UPDATE PersonnelPerformance
                  SET PersonnelCode = @PersonnelCode,
                     WorkshopCode = @WorkshopCode,
                     TreatyRowCode = @TreatyRowCode,
                     YearMonth = @YearMonth,
                     Type = @Type,
                     Minute = @Minute,
                     Hour = @Hour,
                     Day = @Day,
                     Amount = @Amount
                  WHERE Code = @Code
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = "DELETE FROM PersonnelPerformance WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new { Code = code });
    }

    public async Task DeleteAsync(long personnelCode, int yearMonth, short type)
    {
        var sql = """
                  DELETE FROM PersonnelPerformance 
                  WHERE PersonnelCode = @PersonnelCode
                     AND YearMonth = @YearMonth
                     AND Type = @Type
                  """;

        await _connectionContext.ExecuteAsync(sql, new { PersonnelCode = personnelCode, YearMonth = yearMonth, Type = type });
    }

    /// <summary>
    /// Returns null when no record has this code.
    /// </summary>
    public async Task<PersonnelPerformanceDto> GetAsync(long code)
    {
        var sql = GetSql() + " AND Pp.Code = @Code";

        return await _connectionContext.QueryFirstOrDefaultAsync<PersonnelPerformanceDto>(sql, new { Code = code });
    }

    /// <summary>
    /// selectionCriteria, when given, is a comma list of record codes.
    /// </summary>
    public async Task<ResultSet<PersonnelPerformanceDto>> GetAllAsync(long? workshopCode, short? type, short? year, short? month,
        long? fromPersonnelCode, long? toPersonnelCode, string? filter = null, string? sort = null, int pageNo = 0,
        string? selectionCriteria = null, string? fields = null)
    {
        var sql = GetSql() + GetConditions(workshopCode, type, year, month, fromPersonnelCode, toPersonnelCode, selectionCriteria);

        return await GetAllAsync<PersonnelPerformanceDto>(sql, filter, pageNo, sort, fields,
            new { WorkshopCode = workshopCode, Type = type, Year = year, Month = month, FromPersonnelCode = fromPersonnelCode, ToPersonnelCode = toPersonnelCode });
    }

    /// <summary>
    /// The footer reuses the list's SQL, so its totals follow the same filters as the list.
    /// </summary>
    public async Task<PersonnelPerformanceActionDto> GetActionAsync(long? workshopCode, short? type, short? year, short? month,
        long? fromPersonnelCode, long? toPersonnelCode, string actionFooter, string? filter = null)
    {
        var sql = GetSql() + GetConditions(workshopCode, type, year, month, fromPersonnelCode, toPersonnelCode, null);

        return await GetActionFooterAsync<PersonnelPerformanceActionDto>(actionFooter, sql, filter,
            new { WorkshopCode = workshopCode, Type = type, Year = year, Month = month, FromPersonnelCode = fromPersonnelCode, ToPersonnelCode = toPersonnelCode });
    }

    public async Task<bool> HasLinkPersonnelAsync(long personnelCode)
    {
        var sql = "SELECT COUNT(*) FROM PersonnelPerformance WHERE PersonnelCode = @PersonnelCode";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { PersonnelCode = personnelCode }) > 0;
    }

    /// <summary>
    /// The record itself (code) is left out of the match, and a treaty row, when given, narrows it.
    /// </summary>
    public async Task<bool> IsPerformanceExists(long personnelCode, long workshopCode, int yearMonth, short type, long? code = default,
        long? treatyRowCode = default)
    {
        var sql = $"""
                   SELECT COUNT(*) 
                   FROM PersonnelPerformance 
                   WHERE PersonnelCode = @PersonnelCode
                      AND WorkshopCode = @WorkshopCode
                      AND YearMonth = @YearMonth
                      AND Type = @Type
                      {(code.HasValue ? "AND Code <> @Code" : "")}
                      {(treatyRowCode.HasValue ? "AND TreatyRowCode = @TreatyRowCode" : "")}
                   """;

        return await _connectionContext.ExecuteScalarAsync<long>(sql, new
        {
            PersonnelCode = personnelCode,
            WorkshopCode = workshopCode,
            YearMonth = yearMonth,
            Type = type,
            Code = code,
            TreatyRowCode = treatyRowCode
        }) > 0;
    }

    #region Privates

    /// <summary>
    /// The workshop, treaty row and wage factor joins are left joins, so a record whose lookup row
    /// is gone is still listed with a null name. WHERE 1=1 lets every condition start with AND.
    /// </summary>
    private static string GetSql() => """
                                      SELECT 
                                         Pp.Code,
                                         Pp.PersonnelCode,
                                         EquivalentCode = ISNULL(P.DocumentNo,0),
                                         PersonnelName = Th.FullNameFamil,
                                         Pp.WorkshopCode,
                                         WorkshopName = W.Name,
                                         Pp.TreatyRowCode,
                                         TreatyRowName = Tr.Name,
                                         Pp.Type,
                                         TypeName = R.Name,
                                         Pp.YearMonth,
                                         Pp.Minute,
                                         Pp.Hour,
                                         Pp.Day,
                                         Pp.Amount
                                      FROM PersonnelPerformance Pp
                                      INNER JOIN TarafHV Th ON Th.Code = Pp.PersonnelCode
                                      LEFT JOIN Ed_Personel P ON P.Code = Pp.PersonnelCode
                                      LEFT JOIN HD_Workshop W ON W.Code = Pp.WorkshopCode
                                      LEFT JOIN TreatyRow Tr ON Tr.Code = Pp.TreatyRowCode
                                      LEFT JOIN HD_RevenueTypes R ON R.Code = Pp.Type
                                      WHERE 1=1
                                      """;

    /// <summary>
    /// Year and month are read out of the yyyyMM year-month; the values go in as parameters.
    /// </summary>
    private static string GetConditions(long? workshopCode, short? type, short? year, short? month,
        long? fromPersonnelCode, long? toPersonnelCode, string? selectionCriteria)
    {
        return $"""

                   {(workshopCode.HasValue ? "AND Pp.WorkshopCode = @WorkshopCode" : "")}
                   {(type.HasValue ? "AND Pp.Type = @Type" : "")}
                   {(year.HasValue ? "AND Pp.YearMonth / 100 = @Year" : "")}
                   {(month.HasValue ? "AND Pp.YearMonth % 100 = @Month" : "")}
                   {(fromPersonnelCode.HasValue ? "AND Pp.PersonnelCode >= @FromPersonnelCode" : "")}
                   {(toPersonnelCode.HasValue ? "AND Pp.PersonnelCode <= @ToPersonnelCode" : "")}
                   {(selectionCriteria.IsNotEmpty() ? "AND Pp.Code IN (" + ToCodeList(selectionCriteria) + ")" : "")}
                """;
    }

    /// <summary>
    /// Turns a comma list of codes into a numeric IN list; an item that is not a number becomes
    /// NULL, which matches nothing.
    /// </summary>
    private static string ToCodeList(string? selectionCriteria)
    {
        return string.Join(",", (selectionCriteria ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(item => long.TryParse(item, out var value) ? value.ToString() : "NULL"));
    }

    #endregion
}
