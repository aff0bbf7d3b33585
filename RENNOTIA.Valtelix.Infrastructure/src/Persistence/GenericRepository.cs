/*
 * Base class for repositories that build SQL Server text around a caller's query and run it
 * through the shared IConnectionContext. GetSqlPaging wraps a query with a filter, a sort,
 * optional row-number paging and a __Rc total-count column, and GetAllAsync reads that column back
 * into ResultSet.RecordCount. The combo helpers build WHERE and ORDER BY fragments from a search
 * string and a selected code. GetComboAsync uses them to list lookup rows while keeping the
 * selected row in the result. The remaining members write audit log rows and map SystemModule
 * values to names.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Persistence
{
    using RENNOTIA.Valtelix.Application.Models;
    using Utils;
    using RENNOTIA.Valtelix.Domain.Enums;

    public class GenericRepository
    {
        protected const int CommandTimeOut = 300;
        /// <summary>
        /// Default rows per page for GetSqlPaging and GetComboAsync; with 100 rows, page 3 covers
        /// rows 201 to 300.
        /// </summary>
        protected const int GridPageRecordCount = 100;
        /// <summary>
        /// Shared by every query in derived repositories and set once in the constructor.
        /// </summary>
        protected readonly IConnectionContext _connectionContext;

        public GenericRepository(IConnectionContext connectionContext)
        {
            _connectionContext = connectionContext;
        }

        /// <summary>
        /// The branches are tried in order, and the first match rewrites the command. When none
        /// matches, the command is returned unchanged: that is a non-empty filter on a command that
        /// does not start with select, with pageNo not below -10. The filter is inserted verbatim
        /// after a derived table, so it must be a full clause such as "WHERE ...".
        /// </summary>
        protected static string GetSqlPaging(string sqlCommand, string? filter = null, int pageNo = 0, string? sort = null, string? fields = null, int pageRecordCount = GridPageRecordCount)
        {
            // Paging needs a positive page, a positive page size and a non-empty filter, so an
            // empty filter sends even pageNo > 0 to the last branch. Rows are numbered by sort
            // with ';' turned into ','. For pageNo 3 and 100 rows the window is __RowNo_ > 200 and
            // <= 300, and __Rc holds the count of the whole filtered set.
            if (pageNo > 0 && pageRecordCount > 0 && filter.IsNotEmpty() && sqlCommand.Trim().ToLower().StartsWith("select"))
                sqlCommand = " ;With Cte as ( Select *, __RowNo_=row_number() OVER (Order By " + sort!.ToStringEmpty().Replace(';', ',').PureNullIf("GetDate()")! + ")" +
                    "               From (Select * From (" + sqlCommand + ")T " + filter + " )T  )  Select " +
                    (fields.IsEmpty() ? "*" : fields) + ", __Rc =(Select Count(*) From Cte ) from Cte  Where __RowNo_>" + ((pageNo - 1) * pageRecordCount) + "   And __RowNo_<=" + (pageNo * pageRecordCount) +
                    " Order By __RowNo_ ";

            else if (pageNo < -10)
                sqlCommand = " ;With Cte as (Select * from (" + sqlCommand + " )T " + filter + ") Select Top " + -pageNo + " *, __Rc =(Select Count(*) From Cte ) from Cte";

            else if (filter.IsNotEmpty() && sqlCommand.Trim().ToLower().StartsWith("select"))
                sqlCommand = " Select Top 99999999999999 " + (fields.IsEmpty() ? "*" : fields) + " from (Select Top 99999999999999 * From (" + sqlCommand + ")T " + filter + " )T " +
                     ((sort.IsNotEmpty() && fields.IsEmpty()) ? " Order By " + sort!.ToStringEmpty().Replace(';', ',') : "");

            else if (filter.IsEmpty())
                sqlCommand = " Select Top 99999999999999 " + (fields.IsEmpty() ? "*" : fields) + " from (Select Top 99999999999999 * From (" + sqlCommand + ")T  )T " +
                    ((sort.IsNotEmpty() && fields.IsEmpty()) ? " Order By " + sort!.ToStringEmpty().Replace(';', ',') : "");

            return sqlCommand;
        }

        /// <summary>
        /// Each space-separated word must occur in the concatenation of the code, the name and any
        /// extra fields. The words are ANDed, and single quotes are removed from them. "ab cd"
        /// gives WHERE ((concat(Code,Name) like N'%ab%') AND (concat(Code,Name) like N'%cd%')).
        /// </summary>
        protected static string GetFilterCombo(string? search, string fieldCode = "Code", string fieldName = "Name", string? fields = null)
        {
            // Always-true clause, so callers can append the result after a derived table without
            // checking for an empty search.
            if (search.IsEmpty())
                return "WHERE 1=1";

            var filters = search!.Split(' ').Where(x => x != " ")
                .Aggregate("", (current, filter) => current + (current.IsEmpty() ? "" : " AND ") + $"(concat({fieldCode},{fieldName}{(fields.IsNotEmpty() ? "," + fields : "")}) like N'%{filter.Replace("'", "")}%')");

            return $"WHERE ({filters})";
        }
        /// <summary>
        /// Sorts the selected row first. Only the text before the first '|' is compared, and its
        /// quotes are doubled, so "A7|x" yields (case when Code= N'A7' then 0 else 1 end),Name.
        /// </summary>
        protected static string GetSortCombo(string? selectedCode, string defaultSort = "Name", string fieldCode = "Code") =>
            selectedCode.IsEmpty() ? defaultSort : $"(case when {fieldCode}= N'{selectedCode!.Split("|")[0].Replace("'", "''")}' then 0 else 1 end),{defaultSort}";
        /// <summary>
        /// Same as GetSortCombo but for a comma-separated list of codes; there is no '|' split.
        /// </summary>
        protected static string GetSortComboMultiple(string? selectedCode, string defaultSort = "Name", string fieldCode = "Code") =>
           selectedCode.IsEmpty() ? defaultSort : $"(case when {fieldCode} IN({GetQuotedCodeList(selectedCode!)}) then 0 else 1 end),{defaultSort}";
        /// <summary>
        /// Each item is trimmed, stripped of surrounding single quotes and quoted again with inner
        /// quotes doubled: "a, 'b'" becomes N'a',N'b'.
        /// </summary>
        private static string GetQuotedCodeList(string codes) =>
            string.Join(",", codes.Split(',').Select(x => $"N'{x.Trim().Trim('\'').Replace("'", "''")}'"));
        /// <summary>
        /// Returns rows and a count. With pageNo &gt; 0 the count comes from the __Rc column that
        /// the paging SQL adds; otherwise it is the number of rows returned.
        /// </summary>
        protected async Task<Application.Responses.ResultSet<T>> GetAllAsync<T>(string sqlCommand, string? filter = null, int pageNo = 0,
            string? sort = null, string? fields = null, object? param = null)
        {
            sqlCommand = GetSqlPaging(sqlCommand, filter, pageNo, sort, fields);
            Application.Responses.ResultSet<T> result = new();

            if (pageNo > 0)
            {
                // Every row carries the same __Rc total, so the mapper overwriting RecordCount on
                // each row leaves that total. With no rows, RecordCount keeps its default.
                var res = await _connectionContext.QueryAsync<T, int, T>(sqlCommand, (a, recordCount) =>
                {
                    result.RecordCount = recordCount;
                    return a;
                }, "__Rc", param);

                result.Result = res;
            }
            else
            {
                // Also reached for pageNo below -10. There RecordCount becomes the number of rows
                // returned (at most -pageNo), not the __Rc total.
                var res = await _connectionContext.QueryAsync<T>(sqlCommand, param);
                result.Result = res;
                result.RecordCount = res.Count();
            }

            return result;
        }

        /// <summary>
        /// Lists lookup rows that match search on Code and Name. With pageNo &gt; 0 only the first
        /// pageRecordCount rows are selected, with no offset.
        /// </summary>
        protected async Task<Application.Responses.ResultSet<T>> GetComboAsync<T>(string sqlCommand, string? search = null, string? selectedCode = null, int pageNo = 0,
            string? sort = null, object? param = null, int pageRecordCount = GridPageRecordCount)

        {
            Application.Responses.ResultSet<T> result = new();
            var filter = GetFilterCombo(search);
            var sqlMain = $"SELECT {(pageNo > 0 ? "TOP " + pageRecordCount : "")} * FROM({sqlCommand}) T {filter} ";

            // UNION appends the selected row by its code even when the filter or TOP excluded it.
            // It also removes the duplicate when that row was already included, so the result can
            // hold pageRecordCount + 1 rows.
            if (selectedCode.IsNotEmpty())
                sqlMain += $"union select * from ({sqlCommand}) T where code = N'{selectedCode!.Split("|")[0].Replace("'", "''")}'";

            result.Result = await _connectionContext.QueryAsync<T>(sqlMain, param);

            // Only pages after the first run a separate COUNT(*) over the filtered set. Otherwise
            // the count is the rows just read, including the union row.
            if (pageNo > 1)
            {
                var sqlCount = "SELECT COUNT(*) FROM (" + sqlCommand + ") T " + filter;
                var recordCount = await _connectionContext.ExecuteScalarAsync<int>(sqlCount, param);
                result.RecordCount = recordCount;
            }
            else
                result.RecordCount = result.Result.Count();

            return result;
        }

        /// <summary>
        /// actionFooter is a comma list of column=aggregate pairs: "Amount=Sum,Qty=Count" produces
        /// SELECT Amount=Sum(Amount ),Qty=Count(Qty ) over the filtered command. An item without
        /// '=' makes actions[1] throw IndexOutOfRangeException. Returns the single row, or the
        /// default when there is none.
        /// </summary>
        protected async Task<T> GetActionFooterAsync<T>(string actionFooter, string sqlCommand, string filter, object? param = null)
        {
            var header = "";

            foreach (var item in actionFooter.Split(","))
            {
                var actions = item.Split("=");
                header += (header.IsNotEmpty() ? "," : "") + actions[0] + "=" + actions[1] + "(" + actions[0] + " )";
            }

            sqlCommand = " SELECT " + header + " FROM (" + sqlCommand + " )T " + filter;
            return await _connectionContext.QueryFirstOrDefaultAsync<T>(sqlCommand, param) !;
        }

        /// <summary>
        /// Writes an audit row through Sp_Gn_InsertLog. Its arguments are positional, so their
        /// order must match the procedure. A non-empty databaseName runs the procedure in that
        /// database, bracket-quoted with ']' doubled. Date and time come from the application
        /// clock, and ComputerName holds the value of Tools.GetUserIp.
        /// </summary>
        protected async Task InsertGeneralLogAsync(string description, string operationName, int userCode, string keyValue, string keyName, string tblName, string databaseName = "")
        {
            var time = DateTime.Now;
            var dateLocal = time.GetSystemDate();
            var timeLocal = time.GetFullTime();
            var computerName = Tools.GetUserIp();

            var sql = "EXEC " + (databaseName.IsNotEmpty() ? "[" + databaseName.Replace("]", "]]") + "].." : "") + "Sp_Gn_InsertLog " + Environment.NewLine +
                                             @"   @TblName,
   @KeyName,
   NULL,
   @KeyValue,
   @ModifyDateLocal,
   @ModifyTime,
   @UserCode,
   @OperationName,
   0,
   NULL,
   NULL,
   @ComputerName,
   1,
   -1,
   NULL,
   NULL,
   @Description";

            await _connectionContext.ExecuteAsync(sql, new
            {
                Description = description,
                ComputerName = computerName,
                OperationName = operationName,
                UserCode = userCode,
                ModifyTime = timeLocal,
                ModifyDateLocal = dateLocal,
                KeyValue = keyValue,
                KeyName = keyName,
                TblName = tblName
            });
        }

        /// <summary>
        /// Unknown modules fall back to Hesab, the same fallback GetSystemNameFa uses.
        /// </summary>
        protected string GetSystemName(SystemModule subSystem)
        {
            return subSystem switch
            {
                SystemModule.Hesab => "Hesab",
                SystemModule.Sale => "Sale",
                SystemModule.Trs => "Trs",
                SystemModule.Anbar => "Anbar",
                SystemModule.Hogug => "Hogug",
                SystemModule.Tolid => "Tolid",
                SystemModule.Amval => "Amval",
                _ => "Hesab"
            };
        }

        /// <summary>
        /// Persian display names for the same modules.
        /// </summary>
        protected string GetSystemNameFa(SystemModule subSystem)
        {
            return subSystem switch
            {
                SystemModule.Hesab => "حسابداری",
                SystemModule.Sale => "خرید وفروش",
                SystemModule.Trs => "خزانه",
                SystemModule.Anbar => "انبار",
                SystemModule.Hogug => "حقوق دستمزد",
                SystemModule.Tolid => "تولید",
                SystemModule.Amval => "اموال",
                _ => "حسابداری"
            };
        }
        /// <summary>
        /// The key is dbName and serverIndex joined by '|' (for example "db1|2"), passed through
        /// CodeStringDotNet.
        /// </summary>
        protected string GetPosKey(string dbName, int posType, string serverIp, string terminalId, string acceptorId, string serialNo, string posIp, int serverIndex)
        {
            return $"{dbName}|{serverIndex}".CodeStringDotNet();
        }
    }
}
