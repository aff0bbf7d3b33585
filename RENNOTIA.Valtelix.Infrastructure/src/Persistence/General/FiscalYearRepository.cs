/*
 * Stores and queries fiscal years in the HS_SalMali table through the connection held by the
 * GenericRepository base. Writes bind the entity's properties as Dapper parameters, and they also
 * put the Start_Date and End_Date text from GetSystemDate straight into the statement. GetAsync
 * and GetAllAsync share the SELECT built by GetSql, which marks the row whose Code equals the
 * logged-in user's current year. The other queries check existence, overlap, count, the year
 * containing today and gaps between years.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class FiscalYearRepository : GenericRepository, IFiscalYearRepository
    {
        /// <summary>
        /// Supplies LoginInfo. GetSql reads its current year and InsertLogAsync reads its user
        /// code, and a null LoginInfo gives 0 in both.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;

        public FiscalYearRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        public async Task InsertAsync(FiscalYear entity)
        {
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

        /// <summary>
        /// Code picks the row and is not itself changed. An unknown Code updates nothing and raises
        /// no error.
        /// </summary>
        public async Task UpdateAsync(FiscalYear entity)
        {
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
            await _connectionContext.ExecuteAsync(sql, null);
        }

        /// <summary>
        /// Reuses GetSql with a Code condition. When no row has that code, QueryFirstOrDefaultAsync
        /// returns the type's default.
        /// </summary>
        public async Task<FiscalYearDto> GetAsync(short code)
        {
            string sql = GetSql(code);
            return await _connectionContext.QueryFirstOrDefaultAsync<FiscalYearDto>(sql);
        }

        /// <summary>
        /// A given databaseName makes GetSql read the table from that database. Filter, sort and
        /// paging go to the base GetAllAsync, with pageNo -1 by default.
        /// </summary>
        public async Task<ResultSet<FiscalYearDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1, string databaseName = null)
        {
            string sql = GetSql(databaseName: databaseName);
            return await GetAllAsync<FiscalYearDto>(sql, filter, pageNo, sort);
        }

        /// <summary>
        /// The sort argument is always replaced by GetSortCombo's result, only active years are
        /// read, and only page 1 is requested. Each row becomes an item whose dates are
        /// GetSystemDate text, and RecordCount is copied from the underlying query.
        /// </summary>
        public async Task<ResultSet<FiscalYearItemDto>> GetItemsAsync(string search = null, string selectedCode = null, string sort = null)
        {
            sort = GetSortCombo(selectedCode, "Code", "Code");
            string filter = GetFilterCombo(search, "Code", "Name", null);
            string sql = "SELECT " +
                         "   Code," +
                         "   Name = Tozihat," +
                         "   ToDate = End_DateM," +
                         "   IsActive," +
                         "   FromDate = Start_DateM" +
                         "\nFROM HS_SalMali" +
                         "\nWHERE IsActive = 1";

            var result = await GetAllAsync<FiscalYearDto>(sql, filter, 1, sort);

            var entities = new ResultSet<FiscalYearItemDto>
            {
                RecordCount = result.RecordCount
            };
            var dto = new List<FiscalYearItemDto>();
            foreach (var item in result.Result)
            {
                dto.Add(new FiscalYearItemDto
                {
                    Code = item.Code,
                    Name = item.Name,
                    FromDateLocal = item.FromDate.GetSystemDate(),
                    ToDateLocal = item.ToDate.GetSystemDate()
                });
            }
            entities.Result = dto;
            return entities;
        }

        public async Task<bool> IsEntityExistsAsync(short code)
        {
            string sql = $"SELECT COUNT(*) FROM HS_SalMali WITH(NOLOCK) WHERE Code = {code}";
            long count = await _connectionContext.ExecuteScalarAsync<long>(sql);
            return count > 0;
        }

        /// <summary>
        /// True when any fiscal year of the list matches the predicate.
        /// </summary>
        public async Task<bool> IsExiteAsync(Func<FiscalYearDto, bool> predicate, CancellationToken cancellationToken = default)
        {
            // Loads every year through GetAllAsync with its default arguments and then tests the
            // predicate in memory, so each call fetches the whole list.
            var fiscalYears = await GetAllAsync();
            return fiscalYears.Result.Any(predicate);
        }

        /// <summary>
        /// Counts other years (different Code) that overlap the range, with inclusive bounds. The
        /// first test finds a stored year inside the new range, and the other two find either new
        /// endpoint inside a stored year. Example: a stored year covering days 1 to 365 and a new
        /// range from day 365 to 730 overlap through the from-date test, so the result is true.
        /// </summary>
        public async Task<bool> IsRangeExistsAsync(short code, DateTime fromDate, DateTime toDate)
        {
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
            long count = await _connectionContext.ExecuteScalarAsync<long>(sql, new { FromDate = fromDate, ToDate = toDate });
            return count > 0;
        }

        public async Task<int> GetCountAsync()
        {
            string sql = "SELECT COUNT(*) FROM HS_SalMali WITH(NOLOCK)";
            return await _connectionContext.ExecuteScalarAsync<int>(sql);
        }

        /// <summary>
        /// Finds the year whose range contains the database server's GETDATE(). With no matching
        /// row the scalar is null and the result is the default 0.
        /// </summary>
        public async Task<short> GetCurrentAsync()
        {
            string sql = "SELECT Code FROM HS_SalMali WHERE Start_DateM <= GETDATE() and End_DateM >= GETDATE()";
            return await _connectionContext.ExecuteScalarAsync<short>(sql);
        }

        /// <summary>
        /// Numbers the years by start date twice and joins each year to the next one by Rn, keeping
        /// pairs where more than one day separates one year's end from the next start. Example: an
        /// end on day 10 and a next start on day 11 give DATEDIFF 1, which is no gap, while a start
        /// on day 13 gives 3. The last year has no successor, so ISNULL turns its NULL into 0 and
        /// it drops out.
        /// </summary>
        public async Task<FiscalYearGapDto> GetGapAsync()
        {
            string sql = @"SELECT 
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
                ISNULL(DATEDIFF(D,T1.End_DateM ,T2.NextStart),0) > 1";
            return await _connectionContext.QueryFirstOrDefaultAsync<FiscalYearGapDto>(sql);
        }

        /// <summary>
        /// Logs with the user code from ToInt(-1), or 0 when no one is logged in, together with the
        /// key column name Code and a translated entity title.
        /// </summary>
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo is null ? 0 : _tokenHelper.LoginInfo.UserCode.ToInt(-1), keyValue, "Code", _translate.GetValue("سال مالی"), "");
        }

        /// <summary>
        /// IsCurrent is 1 only for the Code equal to LoginInfo.CurrentYear, or equal to 0 when
        /// there is no login. WHERE 1=1 lets the optional Code condition start with AND. A
        /// databaseName is bracket-quoted and followed by '..', which uses that database's default
        /// schema.
        /// </summary>
        private string GetSql(short? code = null, string databaseName = null)
        {
            string sql = "SELECT " +
                          "   Code," +
                          "   Name = Tozihat," +
                          "   ToDate = End_DateM," +
                          "   IsActive," +
                          "   FromDate = Start_DateM," +
                         $"   IsCurrent = CASE WHEN Code = {(_tokenHelper.LoginInfo is null ? 0L : _tokenHelper.LoginInfo.CurrentYear)} THEN CAST(1 AS bit) ELSE CAST(0 AS bit) END " +
                         $"\nFROM {(databaseName is not null ? QuoteIdentifier(databaseName) + ".." : "")}HS_SalMali" +
                          "\nWHERE 1=1" +
                        $"{(code.HasValue ? $"\nAND Code = {code}" : "")}";
            return sql;
        }

        /// <summary>
        /// Wraps the name in brackets and doubles each closing bracket, so a]b becomes [a]]b].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
