/*
 * Extension methods on IDbConnection run SQL through Dapper and return affected-row counts,
 * success flags, single values, row lists, DataTables or several result sets, plus helpers for
 * reading and writing fields of dictionary-shaped rows. Each overload without a flag passes on the
 * static persianToArabic setting. When the flag is set, string parameters and the SQL text go
 * through ConvertPersianToArabic before running, and string results come back through
 * ConvertArabicToPersian. An open connection is used as is and left open. A closed one is wrapped
 * in using, so it is disposed when the call ends.
 */
using System.Data;
using System.Reflection;
using Dapper;
using TextExtension = Utils.TextExtensions;

namespace Utils;

/// <summary>
/// Stateless apart from the private fields below, so every method can be called on any connection
/// in any order. The exceptions are methods that dispose a closed connection they were given: the
/// caller cannot reuse that connection afterwards.
/// </summary>
public static class DataAccess
{
    #region Private Fields

    /// <summary>
    /// Passed to Dapper as commandTimeout, which Dapper reads in seconds, so each command may run
    /// for up to five minutes.
    /// </summary>
    private const int CommandTimeOut = 300;

    /// <summary>
    /// Page size used by the paging overloads that take no pageRecordCount; page 2, for example,
    /// covers rows 101 to 200.
    /// </summary>
    private const int GridPageRecordCount = 100;

    /// <summary>
    /// Default conversion flag for every overload that takes no persianToArabic argument; those
    /// overloads convert only when this field is true.
    /// </summary>
    private static bool persianToArabic;

    #endregion

    #region Methods

    #region دستوراتی که فقط اطلاعاتی را بر می گردانند

    public static async Task<int> ExecuteCommandAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        // Forwards with the class-wide flag, so callers that never pass a flag all get the same
        // conversion behaviour.
        return await ExecuteCommandAsync(sqlConnection, sqlCommand, param, persianToArabic);
    }

    /// <summary>
    /// ارسال دستور مستقیم به دیتابیس برای برگشت اطلاعاتی نظیر تعداد سطر
    /// </summary>
    /// <param name="sqlConnection"></param>
    /// <param name="sqlCommand"></param>
    /// <param name="param"></param>
    /// <param name="persianToArabic"></param>
    /// <returns></returns>
    public static async Task<int> ExecuteCommandAsync(this IDbConnection sqlConnection, string sqlCommand,
        object? param, bool persianToArabic)
    {
        // The parameters and SQL text are converted before any execution path runs, so an open
        // connection and a closed one get the same text.
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommand = sqlCommand.ConvertPersianToArabic();
        }

        // An already open connection belongs to the caller: the command runs on it without a using
        // block, and the connection stays open afterwards.
        if (sqlConnection.State == ConnectionState.Open)
            return await sqlConnection.ExecuteAsync(sqlCommand, param, null, CommandTimeOut);

        // A closed connection is taken over here and disposed on exit. Dapper opens a closed
        // connection for the call itself, so no explicit Open is needed.
        using (sqlConnection)
        {
            return await sqlConnection.ExecuteAsync(sqlCommand, param, null, CommandTimeOut);
        }
    }

    public static async Task<int> ExecuteCommandWithTranAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        return await ExecuteCommandWithTranAsync(sqlConnection, sqlCommand, param, persianToArabic);
    }

    /// <summary>
    /// ارسال دستور مستقیم به دیتابیس همراه ترنزکشن برای برگشت اطلاعاتی نظیر تعداد سطر
    /// </summary>
    /// <param name="sqlConnection"></param>
    /// <param name="sqlCommand"></param>
    /// <param name="param"></param>
    /// <param name="persianToArabic"></param>
    /// <returns></returns>
    public static async Task<int> ExecuteCommandWithTranAsync(this IDbConnection sqlConnection, string sqlCommand,
        object? param, bool persianToArabic)
    {
        // Conversion happens before the state check, so the transactional path and the
        // open-connection path both run the converted text.
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommand = sqlCommand.ConvertPersianToArabic();
        }

        // On an already open connection the command runs with no transaction of its own, and the
        // connection is left to the caller.
        if (sqlConnection.State == ConnectionState.Open)
            return await sqlConnection.ExecuteAsync(sqlCommand, param, null, CommandTimeOut);

        using (sqlConnection)
        {
            // An explicit Open is required because BeginTransaction needs an open connection. Only
            // this closed-connection path wraps the command in a transaction.
            sqlConnection.Open();
            using var transaction = sqlConnection.BeginTransaction();
            var res = await
                sqlConnection.ExecuteAsync(sqlCommand, param, transaction, CommandTimeOut);
            // Commit runs only if ExecuteAsync returned without throwing. On an exception the
            // using on the transaction disposes it without a commit.
            transaction.Commit();
            return res;
        }
    }

    public static async Task<bool> ExecuteCommandForResultAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        return await ExecuteCommandForResultAsync(sqlConnection, sqlCommand, param, persianToArabic);
    }

    /// <summary>
    /// ارسال دستور مستقیم به دیتابیس برای برگشت اطلاعاتی بر اساس موفق یا ناموفق بودن دستور
    /// </summary>
    /// <param name="sqlConnection"></param>
    /// <param name="sqlCommand"></param>
    /// <param name="param"></param>
    /// <param name="persianToArabic"></param>
    /// <returns></returns>
    public static async Task<bool> ExecuteCommandForResultAsync(this IDbConnection sqlConnection,
        string sqlCommand, object? param, bool persianToArabic)
    {
        // Same flow as ExecuteCommandAsync, but the affected-row count is dropped and only success
        // or failure is reported.
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommand = sqlCommand.ConvertPersianToArabic();
        }

        // Any exception from the command, or from disposing the connection, is turned into false.
        // The caller learns only that the call failed, not why.
        try
        {
            if (sqlConnection.State == ConnectionState.Open)
            {
                await sqlConnection.ExecuteAsync(sqlCommand, param, null, CommandTimeOut);
                return true;
            }

            using (sqlConnection)
            {
                await sqlConnection.ExecuteAsync(sqlCommand, param, null, CommandTimeOut);
                return true;
            }
        }
        catch
        {
            // Control reaches false only through an exception. A command that affects zero rows
            // still returns true.
            return false;
        }
    }

    public static async Task<bool> ExecuteCommandForResultWithTranAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        return await ExecuteCommandForResultWithTranAsync(sqlConnection, sqlCommand, param, persianToArabic);
    }

    /// <summary>
    /// ارسال دستور مستقیم به دیتابیس همراه ترنزکشن برای برگشت اطلاعاتی بر اساس موفق یا ناموفق بودن دستور
    /// </summary>
    /// <param name="sqlConnection"></param>
    /// <param name="sqlCommand"></param>
    /// <param name="param"></param>
    /// <param name="persianToArabic"></param>
    /// <returns></returns>
    public static async Task<bool> ExecuteCommandForResultWithTranAsync(this IDbConnection sqlConnection,
        string sqlCommand, object? param, bool persianToArabic)
    {
        // Combines the transactional flow of ExecuteCommandWithTranAsync with the success flag of
        // ExecuteCommandForResultAsync.
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommand = sqlCommand.ConvertPersianToArabic();
        }

        try
        {
            if (sqlConnection.State == ConnectionState.Open)
            {
                await sqlConnection.ExecuteAsync(sqlCommand, param, null, CommandTimeOut);
                return true;
            }

            using (sqlConnection)
            {
                // The Open, BeginTransaction and Commit steps are all inside the try, so a failure
                // at any of them also yields false instead of throwing.
                sqlConnection.Open();
                using var transaction = sqlConnection.BeginTransaction();
                await sqlConnection.ExecuteAsync(sqlCommand, param, transaction, CommandTimeOut);
                transaction.Commit();
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

    #endregion

    #region دستوراتی که خروجی از جدول و جدول های موقت برای نمایش یا پردازش می گیرند

    #region Dictionary

    public static async Task<List<object>> GetTempDataSetAsync(this IDbConnection sqlConnection, string sqlCommand,
        object? param = null)
    {
        // Untyped rows: each item is a Dapper row that can be cast to IDictionary<string, object>,
        // which the field helpers further down rely on. Page 0 with a null sort and a null filter
        // leaves the SQL unwrapped.
        return await GetTempDataSetAsync<object>(sqlConnection, sqlCommand, 0, null, null, null, 0, param,
            persianToArabic);
    }

    public static async Task<List<object>> GetTempDataSetAsync(this IDbConnection sqlConnection, string sqlCommand, int pageNo, string? sort, string? filter, string fields = "*"
        , object? param = null)
    {
        // Passing GridPageRecordCount here turns a positive pageNo into a 100-row page.
        return await GetTempDataSetAsync<object>(sqlConnection, sqlCommand, pageNo, sort, filter, fields,
            GridPageRecordCount, param, persianToArabic);
    }

    public static async Task<List<object>> GetTempDataSetAsync(this IDbConnection sqlConnection, string sqlCommand, int pageNo,
        string? sort, string? filter, string fields, int pageRecordCount, object? param = null)
    {
        return await GetTempDataSetAsync<object>(sqlConnection, sqlCommand, pageNo, sort, filter, fields,
            pageRecordCount, param, persianToArabic);
    }

    #endregion

    #region Template

    public static async Task<List<T>> GetTempDataSetAsync<T>(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        // Page 0, a page size of 0, and a null sort and filter keep the SQL as given, so this
        // overload only adds conversion and execution.
        return await GetTempDataSetAsync<T>(sqlConnection, sqlCommand, 0, null, null, null, 0, param,
            persianToArabic);
    }

    public static async Task<List<T>> GetTempDataSetAsync<T>(this IDbConnection sqlConnection, string sqlCommand,
        object? param, bool persianToArabic)
    {
        return await GetTempDataSetAsync<T>(sqlConnection, sqlCommand, 0, null, null, null, 0, param,
            persianToArabic);
    }

    public static async Task<List<T>> GetTempDataSetAsync<T>(this IDbConnection sqlConnection, string sqlCommand, int pageNo, string? sort, string? filter, string fields = "*"
        , object? param = null)
    {
        return await GetTempDataSetAsync<T>(sqlConnection, sqlCommand, pageNo, sort, filter, fields,
            GridPageRecordCount, param, persianToArabic);
    }

    public static async Task<List<T>> GetTempDataSetAsync<T>(this IDbConnection sqlConnection, string sqlCommand, int pageNo,
        string? sort, string? filter, string fields, int pageRecordCount, object? param = null)
    {
        return await GetTempDataSetAsync<T>(sqlConnection, sqlCommand, pageNo, sort, filter, fields,
            pageRecordCount, param, persianToArabic);
    }

    /// <summary>
    /// Core query runner. It may first rewrite sqlCommand into one of three wrapped forms chosen by
    /// pageNo, sort and filter. The filter text is inserted raw after the derived table alias, so
    /// it must be a complete clause such as a WHERE clause. The sort text uses ';' in place of ','
    /// between columns. Only SQL starting with "select" (ignoring leading spaces and case) is
    /// wrapped by the paging and filter branches.
    /// </summary>
    public static async Task<List<T>> GetTempDataSetAsync<T>(this IDbConnection sqlConnection, string sqlCommand, int pageNo,
        string? sort, string? filter, string fields, int pageRecordCount, object? param,
        bool persianToArabic)
    {
        // Paging branch. A CTE numbers the rows with row_number, and a page is kept by range. With
        // pageNo = 3 and pageRecordCount = 100, rows with __RowNo_ > 200 and <= 300 are returned,
        // each carrying __Rc, the total row count after filtering. The sort text, with ';'
        // replaced by ',', goes through PureNullIf with "GetDate()" before it becomes the
        // row_number ORDER BY.
        if (pageNo > 0 && pageRecordCount > 0 && sqlCommand.Trim().ToLower().StartsWith("select"))
            sqlCommand = " ;With Cte as ( Select *, __RowNo_=row_number() OVER (Order By " +
                         sort.ToStringEmpty().Replace(';', ',').PureNullIf("GetDate()") +
                         ")               From (Select * From (" +
                         sqlCommand +
                         ")T " + filter + " )T  )  Select " +
                         (fields.IsEmpty() ? "*" : fields) + ", __Rc =(Select Count(*) From Cte ) from Cte  Where __RowNo_>" +
                         ((pageNo - 1) * pageRecordCount) + "   And __RowNo_<=" +
                         (pageNo * pageRecordCount) + " Order By __RowNo_ ";
        else if (pageNo < -10)
            sqlCommand = " ;With Cte as (Select * from (" + sqlCommand + " )T " + filter + ") Select Top " +
                         -pageNo + " *, __Rc =(Select Count(*) From Cte ) from Cte " +
                         (sort.IsNotEmpty() ? " Order By " + sort.Replace(';', ',') : "");
        else if ((filter.ToStringEmpty() + sort.ToStringEmpty()).IsNotEmpty() &&
                 sqlCommand.Trim().ToLower().StartsWith("select"))
            sqlCommand = " Select Top 99999999999999 * from (Select Top 99999999999999 " + (fields.IsEmpty() ? "*" : fields) + " From (" +
                         sqlCommand + ")T " +
                         filter + (sort.IsNotEmpty() ? " Order By " + sort.Replace(';', ',') : "") + " )T ";

        // Conversion runs after the rewrite, so the added wrapper text and the caller's SQL are
        // converted together.
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommand = sqlCommand.ConvertPersianToArabic();
        }

        // Results are converted back in place by ConvertArabicToPersian before they are returned,
        // on both connection paths.
        if (sqlConnection.State == ConnectionState.Open)
            return ConvertArabicToPersian((await sqlConnection.QueryAsync<T>(sqlCommand, param, null, CommandTimeOut))
                .ToList());

        using (sqlConnection)
        {
            return ConvertArabicToPersian((await sqlConnection.QueryAsync<T>(sqlCommand, param, null, CommandTimeOut))
                .ToList());
        }
    }

    #endregion

    #region Dictionary

    public static async Task<List<object>> GetTempDataSetWithTranAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        // Transactional counterpart of the untyped GetTempDataSetAsync. The rows come back as
        // dictionary-shaped Dapper rows.
        return await GetTempDataSetWithTranAsync<object>(sqlConnection, sqlCommand, 0, null, null, null, 0, param,
            persianToArabic);
    }

    public static async Task<List<object>> GetTempDataSetWithTranAsync(this IDbConnection sqlConnection, string sqlCommand,
        object? param, bool persianToArabic)
    {
        // Called by GetSqlResultWithTranAsync, which then reads the first value of the first row.
        return await GetTempDataSetWithTranAsync<object>(sqlConnection, sqlCommand, 0, null, null, null, 0, param,
            persianToArabic);
    }

    public static async Task<List<object>> GetTempDataSetWithTranAsync(this IDbConnection sqlConnection, string sqlCommand, int pageNo, string? sort, string? filter, string fields = "*"
        , object? param = null)
    {
        return await GetTempDataSetWithTranAsync<object>(sqlConnection, sqlCommand, pageNo, sort, filter, fields,
            GridPageRecordCount, param, persianToArabic);
    }

    public static async Task<List<object>> GetTempDataSetWithTranAsync(this IDbConnection sqlConnection, string sqlCommand, int pageNo,
        string? sort, string? filter, string fields, int pageRecordCount, object? param = null)
    {
        return await GetTempDataSetWithTranAsync<object>(sqlConnection, sqlCommand, pageNo, sort, filter, fields,
            pageRecordCount, param, persianToArabic);
    }

    #endregion

    #region Template

    public static async Task<List<T>> GetTempDataSetWithTranAsync<T>(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        return await GetTempDataSetWithTranAsync<T>(sqlConnection, sqlCommand, 0, null, null, null, 0, param,
            persianToArabic);
    }

    public static async Task<List<T>> GetTempDataSetWithTranAsync<T>(this IDbConnection sqlConnection, string sqlCommand,
        object? param, bool persianToArabic)
    {
        return await GetTempDataSetWithTranAsync<T>(sqlConnection, sqlCommand, 0, null, null, null, 0, param,
            persianToArabic);
    }

    public static async Task<List<T>> GetTempDataSetWithTranAsync<T>(this IDbConnection sqlConnection, string sqlCommand, int pageNo,
        string? sort, string? filter, string fields, int pageRecordCount, object? param = null)
    {
        return await GetTempDataSetWithTranAsync<T>(sqlConnection, sqlCommand, pageNo, sort, filter, fields,
            pageRecordCount, param, persianToArabic);
    }

    /// <summary>
    /// Same rewrite rules as GetTempDataSetAsync&lt;T&gt;, with one difference in the
    /// filter-or-sort branch below. There the ORDER BY goes after the outer derived table rather
    /// than inside the inner one.
    /// </summary>
    public static async Task<List<T>> GetTempDataSetWithTranAsync<T>(this IDbConnection sqlConnection, string sqlCommand, int pageNo,
        string? sort, string? filter, string fields, int pageRecordCount, object? param,
        bool persianToArabic)
    {
        if (pageNo > 0 && pageRecordCount > 0 && sqlCommand.Trim().ToLower().StartsWith("select"))
            sqlCommand = " ;With Cte as ( Select *, __RowNo_=row_number() OVER (Order By " +
                         sort.ToStringEmpty().Replace(';', ',').PureNullIf("GetDate()") +
                         ")               From (Select * From (" +
                         sqlCommand +
                         ")T " + filter + " )T  )  Select " +
                         (fields.IsEmpty() ? "*" : fields) + ", __Rc =(Select Count(*) From Cte ) from Cte  Where __RowNo_>" +
                         ((pageNo - 1) * pageRecordCount) + "   And __RowNo_<=" +
                         (pageNo * pageRecordCount) + " Order By __RowNo_ ";
        else if (pageNo < -10)
            sqlCommand = " ;With Cte as (Select * from (" + sqlCommand + " )T " + filter + ") Select Top " +
                         -pageNo + " *, __Rc =(Select Count(*) From Cte ) from Cte " +
                         (sort.IsNotEmpty() ? " Order By " + sort.Replace(';', ',') : "");
        else if ((filter.ToStringEmpty() + sort.ToStringEmpty()).IsNotEmpty() &&
                 sqlCommand.Trim().ToLower().StartsWith("select"))
            sqlCommand = " Select Top 99999999999999 * from (Select Top 99999999999999 " + (fields.IsEmpty() ? "*" : fields) + " From (" +
                         sqlCommand + ")T " +
                         filter + " )T " + (sort.IsNotEmpty() ? " Order By " + sort.Replace(';', ',') : "");

        // Conversion again follows the rewrite, so the added wrapper text is converted along with
        // the caller's SQL.
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommand = sqlCommand.ConvertPersianToArabic();
        }

        // An open connection is queried with no transaction; only the closed-connection path below
        // opens one and commits it.
        if (sqlConnection.State == ConnectionState.Open)
            return ConvertArabicToPersian((await sqlConnection.QueryAsync<T>(sqlCommand, param, null, CommandTimeOut))
                .ToList());

        using (sqlConnection)
        {
            // The query runs inside a transaction that is committed once the rows have been read
            // and converted. If the query throws, the transaction is disposed without a commit.
            sqlConnection.Open();
            using var transaction = sqlConnection.BeginTransaction();
            var rows = ConvertArabicToPersian((await sqlConnection.QueryAsync<T>(sqlCommand, param, transaction,
                        CommandTimeOut)).ToList());
            transaction.Commit();
            return rows;
        }
    }

    #endregion

    /// <summary>
    /// Reads a single value, such as a count, using the class-wide conversion flag.
    /// </summary>
    public static async Task<object> GetSqlResultAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        return await GetSqlResultAsync(sqlConnection, sqlCommand, param, persianToArabic);
    }

    /// <summary>
    /// دریافت یک نتیجه خاص از دیتابیس مثل Count و ...
    /// </summary>
    /// <param name="sqlConnection"></param>
    /// <param name="sqlCommand"></param>
    /// <param name="param"></param>
    /// <param name="persianToArabic"></param>
    /// <returns></returns>
    public static async Task<object> GetSqlResultAsync(this IDbConnection sqlConnection, string sqlCommand,
        object? param, bool persianToArabic)
    {
        // Runs the unwrapped query, then calls GetFieldValue with no arguments, which takes the
        // first column of the first row. A query that returns no rows yields null.
        return (await sqlConnection.GetTempDataSetAsync<object>(sqlCommand, param, persianToArabic)).GetFieldValue();
    }

    public static async Task<object> GetSqlResultWithTranAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        return await GetSqlResultWithTranAsync(sqlConnection, sqlCommand, param, persianToArabic);
    }

    public static async Task<object> GetSqlResultWithTranAsync(this IDbConnection sqlConnection, string sqlCommand,
        object? param, bool persianToArabic)
    {
        // Calls the untyped transactional overload, then takes the first column of the first row,
        // or null when no rows come back.
        return (await sqlConnection.GetTempDataSetWithTranAsync(sqlCommand, param, persianToArabic)).GetFieldValue();
    }

    /// <summary>
    /// Runs the SQL inside a transaction that is always rolled back, so any data changes are undone
    /// while the first value is still returned. The method opens the connection itself, expects it
    /// closed, and disposes it at the end. No parameters and no Persian-to-Arabic conversion are
    /// applied on the way in.
    /// </summary>
    public static async Task<object> GetTestSqlResultAsync(this IDbConnection sqlConnection, string sqlCommand)
    {
        using (sqlConnection)
        {
            sqlConnection.Open();
            using var transaction = sqlConnection.BeginTransaction();
            var result = (await sqlConnection.QueryAsync<object>(sqlCommand, null, transaction, CommandTimeOut))
                .ToList();
            // The returned list is the same instance, converted in place, so result already holds
            // the converted values.
            ConvertArabicToPersian(result);

            // Rolling back before returning discards whatever the command changed; only the values
            // already read survive.
            transaction.Rollback();

            return result.GetFieldValue();
        }
    }


    public static async Task<DataTable> GetTempDataTableAsync(this IDbConnection sqlConnection, string sqlCommand, object? param = null)
    {
        return await GetTempDataTableAsync(sqlConnection, sqlCommand, param, persianToArabic);
    }

    /// <summary>
    /// Returns a DataTable instead of a row list. Unlike the list runners, it does not pass the
    /// loaded values back through ConvertArabicToPersian.
    /// </summary>
    public static async Task<DataTable> GetTempDataTableAsync(this IDbConnection sqlConnection, string sqlCommand, object? param, bool persianToArabic)
    {
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommand = sqlCommand.ConvertPersianToArabic();
        }

        var dataTable = new DataTable();

        if (sqlConnection.State == ConnectionState.Open)
        {
            // The reader is disposed at the end of this block, after DataTable.Load has drained
            // it, so the table is fully filled before the method returns.
            using var reader = await sqlConnection.ExecuteReaderAsync(sqlCommand, param, null, CommandTimeOut);
            dataTable.Load(reader);
        }
        else
        {
            using (sqlConnection)
            {
                // The reader is declared inside the connection's using, so it is disposed before
                // the connection it reads from.
                using var reader = await sqlConnection.ExecuteReaderAsync(sqlCommand, param, null, CommandTimeOut);
                dataTable.Load(reader);
            }
        }

        return dataTable;
    }


    #endregion

    #region دستوراتی که زیاد استفاده نمی شوند

    /// <summary>
    ///     برگرداندن لیست از جداول موقات که در یک برنامه دیتا به تجمیعی نمایش داده می شود
    /// </summary>
    /// <param name="sqlConnection"></param>
    /// <param name="sqlCommandList"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    public static async Task<Dictionary<int, List<object>>> GetMultipleTempDataSetAsync(this IDbConnection sqlConnection,
        List<string> sqlCommandList, object? param = null)
    {
        // Forwards with the class-wide conversion flag.
        return await GetMultipleTempDataSetAsync(sqlConnection, sqlCommandList, param, persianToArabic);
    }

    /// <summary>
    ///     برگرداندن لیست از جداول موقات که در یک برنامه دیتا به تجمیعی نمایش داده می شود
    /// </summary>
    /// <param name="sqlConnection"></param>
    /// <param name="sqlCommandList"></param>
    /// <param name="param"></param>
    /// <param name="persianToArabic"></param>
    /// <returns></returns>
    public static async Task<Dictionary<int, List<object>>> GetMultipleTempDataSetAsync(
        this IDbConnection sqlConnection, List<string> sqlCommandList, object? param, bool persianToArabic)
    {
        // Runs several queries in one round trip and returns their result sets keyed by position,
        // 0 for the first command. Each command is converted separately before the list is joined.
        if (persianToArabic)
        {
            param = GetObjectValueToArabic(param);
            sqlCommandList = sqlCommandList.Select(sqlCommand => sqlCommand.ConvertPersianToArabic()).ToList();
        }

        var resultDataSets = new Dictionary<int, List<object>>();

        // The commands are joined with ";" into one batch. The connection state is not checked, so
        // an open connection stays open, and the reader is disposed at the end of the block.
        using (var multi =
               await sqlConnection.QueryMultipleAsync(sqlCommandList.Join(";"), param))
        {
            // One ReadAsync per command, in order, so the number of result sets the batch produces
            // must match sqlCommandList.Count. Each set is converted back to Persian before it is
            // stored.
            for (var i = 0; i < sqlCommandList.Count; i++)
            {
                List<object> result = ConvertArabicToPersian((await multi.ReadAsync<object>()).ToList());
                resultDataSets.Add(i, result);
            }

            return resultDataSets;
        }
    }

    #endregion

    #region DataSetExtensions

    /// <summary>
    ///     دریافت مقدار یک فیلد در دیتاست تک لایه از طریق شماره ستون
    /// </summary>
    public static object? GetFieldValue(this IDictionary<string, object> data, int fieldIndex)
    {
        // Picks a value by column position, following the order of the keys. An index outside 0 to
        // Count - 1 throws from the array access.
        if (data == null)
            return null;
        // Keys are copied to an array only so that they can be indexed by position; the value is
        // then read by name.
        var fieldName = data.Keys.ToArray()[fieldIndex];
        return data[fieldName];
    }

    /// <summary>
    ///     گرفتن مقدار یک فیلد در دیتاست چند لایه از طریق نام فیلد
    /// </summary>
    public static object? GetFieldValue(this IDictionary<string, object> data, string fieldName = "")
    {
        // Looks up a column by name, ignoring case. An empty name means the first key, so the
        // dictionary needs at least one key in that case.
        if (data == null)
            return null;


        if (fieldName.IsEmpty())
            fieldName = data.Keys.ToList()[0];
        // The name is compared in lower case, then replaced by the stored key, so "ID" finds a key
        // stored as "Id". The method returns null when nothing matches.
        var index = data.Keys.ToList().FindIndex(x => x.ToLower() == fieldName.ToLower());
        if (index >= 0)
        {
            fieldName = data.Keys.ToList()[index];
            return data[fieldName];
        }

        return null;
    }

    /// <summary>
    ///     دریافت تعداد فیلد در دیتاست تک لایه
    /// </summary>
    public static int GetFieldCount(this IDictionary<string, object> data)
    {
        // A null dictionary counts as zero fields, not as an error.
        if (data == null)
            return 0;

        return data.Keys.ToArray().Length;
    }

    /// <summary>
    ///     برای تغییر مقدار یک فیلد در دیتاست
    /// </summary>
    public static void SetFieldValue(this IDictionary<string, object> data, string fieldName, string value)
    {
        // Writes through the indexer, so a missing key is added rather than rejected, and the
        // stored value is always a string.
        if (data == null)
            return;
        data[fieldName] = value;
    }

    /// <summary>
    ///     دریافت تعداد فیلد در یک دیتاست چند لایه
    /// </summary>
    public static int GetFieldCount(this IEnumerable<object> data)
    {
        // The field count is read from the first row only; every row is assumed to be a dictionary
        // with the same keys.
        if (data == null)
            return 0;

        // Reuses the data as an array when it already is one, so a list is enumerated once before
        // indexing.
        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any())
            return ((IDictionary<string, object>)dataObject.ToList()[0]).Keys.ToArray().Length;

        return 0;
    }

    /// <summary>
    ///     دریافت نوع داده یک فیلد در یک دیتاست چند لایه از طریق نام فیلد
    /// </summary>
    public static Type? GetFieldType(this IEnumerable<object> data, string fieldName)
    {
        // Infers a column's type from the first row whose value is not null. It returns
        // typeof(string) when every value is null or the column is missing, and null when there
        // are no rows or the rows are not dictionaries.
        if (data == null)
            return null;
        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any() && dataObject.ToList()[0] is IDictionary<string, object>)
        {
            var keys = ((IDictionary<string, object>)dataObject.ToList()[0]).Keys.ToList();
            // A case-insensitive match turns fieldName into the stored key spelling before the
            // rows are scanned.
            var index = keys.FindIndex(x => x.ToLower() == fieldName.ToLower());
            if (index >= 0)
            {
                fieldName = keys[index];

                var dic = dataObject.ToList()
                    .FirstOrDefault(x => ((IDictionary<string, object>)x)[fieldName] != null);
                if (dic != null)
                    return ((IDictionary<string, object>)dic)[fieldName].GetType();
                return typeof(string);
            }

            return typeof(string);
        }

        return null;
    }

    /// <summary>
    ///     گرفتن مقدار یک فیلد در دیتاست چند لایه از طریق نام فیلد
    /// </summary>
    public static object? GetFieldValue(this IEnumerable<object> data, string fieldName = "", int rowIndex = 0)
    {
        // Casts row rowIndex to a dictionary and delegates to the name lookup. An empty name gives
        // the first column, and rowIndex must be below the row count.
        if (data == null)
            return null;

        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any())
            return ((IDictionary<string, object>)dataObject.ToList()[rowIndex]).GetFieldValue(fieldName);

        return null;
    }

    /// <summary>
    ///     گرفتن مقدار یک فیلد در دیتاست چند لایه از طریق شماره فیلد
    /// </summary>
    public static object? GetFieldValue(this IEnumerable<object> data, int fieldIndex, int rowIndex = 0)
    {
        // Positional version: row rowIndex, column fieldIndex, following the key order of that
        // row.
        if (data == null)
            return null;
        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any())
            return ((IDictionary<string, object>)dataObject.ToList()[rowIndex]).GetFieldValue(fieldIndex);

        return null;
    }

    /// <summary>
    ///     گرفتن مقدار یک فیلد در دیتاست چند لایه از طریق نام فیلد
    /// </summary>
    public static void SetFieldValue(this IEnumerable<object> data, string fieldName, int rowIndex, string value)
    {
        // Updates one cell only when the column already exists, matched without regard to case.
        // Unknown names are ignored rather than added.
        if (data == null)
            return;

        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any())
        {
            var dataDic = ((IDictionary<string, object>)dataObject.ToList()[rowIndex]);
            var fIndex = dataDic.Keys.ToList().FindIndex(x => x.ToLower() == fieldName.ToLower());
            if (fIndex >= 0)
            {
                fieldName = dataDic.Keys.ToList()[fIndex];
                dataDic[fieldName] = value;
            }
        }
    }

    /// <summary>
    ///     گرفتن نام فیلد در دیتاست چند لایه از طریق شماره فیلد
    /// </summary>
    public static string? GetFieldName(this IEnumerable<object> data, int fieldIndex)
    {
        // Column names come from the first row, so fieldIndex follows that row's key order.
        if (data == null)
            return null;
        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any())
            return ((IDictionary<string, object>)dataObject.ToList()[0]).Keys.ToArray()[fieldIndex];

        return null;
    }

    /// <summary>
    ///     بررسی وجمود فیلد در دیتاست
    /// </summary>
    public static bool ContainFieldName(this IEnumerable<object> data, string fieldName, int rowIndex = 0)
    {
        // The check uses the keys of row rowIndex, matched without regard to case.
        if (data == null)
            return false;
        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any())
        {
            var dataDic = ((IDictionary<string, object>)dataObject.ToList()[rowIndex]).Keys;

            return dataDic.ToList().FindIndex(x => x.ToLower() == fieldName.ToLower()) >= 0;
        }

        return false;
    }


    /// <summary>
    ///     گرفتن نام فیلدها در دیتاست چند لایه
    /// </summary>
    public static string[]? GetFields(this IEnumerable<object> data)
    {
        // Returns the first row's keys, or null when the data is empty or the first row is not a
        // dictionary.
        if (data == null)
            return null;
        var dataObject = data as object[] ?? data.ToArray();
        if (dataObject.Any())
        {
            var isDic = dataObject.ToList()[0] is IDictionary<string, object>;
            string[]? result = null;
            if (isDic)
                result = ((IDictionary<string, object>)dataObject.ToList()[0]).Keys.ToArray();
            return result;
        }

        return null;
    }

    /// <summary>
    ///     گرفتن تمام مقادیر یک فیلد در دیتاست چند لایه به صورت جدا شده با ویرگول
    /// </summary>
    public static string GetAllDataOfColumn(this IEnumerable<object> dataSet, string fieldName = "", bool validIsEmpty = false)
    {
        // Joins one column across all rows with commas. With validIsEmpty true, empty values keep
        // their place: "a", "", "b" gives "a,,b". With it false, empty values and their separators
        // are dropped, giving "a,b".
        var ds = dataSet as object[] ?? dataSet.ToArray();
        var result = string.Empty;
        if (ds.Any())
            for (var j = 0; j < ds.Length; j++)
            {
                // Each call goes through GetFieldValue with row index j. Because ds is already an
                // array, it is not enumerated again.
                var value = ds.GetFieldValue(fieldName, j).ToStringEmpty();
                if (validIsEmpty)
                    result += (j > 0 ? "," : "") + value;
                else
                    result += (result.IsNotEmpty() && value.IsNotEmpty() ? "," : "") + value;
            }

        return result;
    }

    private static object? GetObjectValueToArabic(object? param)
    {
        // IDynamicParameters objects and null are passed through unchanged. Anything else is
        // copied into a new dictionary, which Dapper accepts as named parameters.
        if (param == null || param is SqlMapper.IDynamicParameters) return param;
        var dic = new Dictionary<string, object?>();
        // Dictionary parameters are copied entry by entry, and only string values are converted.
        var paramDic = param as IDictionary<string, object?>;
        if (paramDic != null)
        {
            foreach (var item in paramDic)
                if (item.Value is string)
                    dic.Add(item.Key, item.Value.ToString().ConvertPersianToArabic());
                else
                    dic.Add(item.Key, item.Value);
        }
        else
        {
            // For other objects, public properties are read by reflection: non-null strings are
            // converted, and every other value, null strings included, is copied as is.
            foreach (var item in param.GetType().GetProperties())
                if (item.PropertyType == typeof(string) && item.GetValue(param) != null)
                    dic.Add(item.Name, item.GetValue(param).ToString().ConvertPersianToArabic());
                else
                    dic.Add(item.Name, item.GetValue(param));
        }

        return dic;
    }

    /// <summary>
    /// Converts string values in place and returns the same list, so callers may ignore the return
    /// value. Null and empty lists are returned untouched.
    /// </summary>
    private static List<T> ConvertArabicToPersian<T>(List<T> objects)
    {
        if (objects == null || objects.Count == 0)
            return objects;

        // When T is string, each element is converted directly.
        if (objects is List<string> st)
            for (var i = 0; i < st.Count(); i++)
                st[i] = st[i].ConvertArabicToPersian();
        else
        {
            // The first element decides the mode. If it is a dictionary (a Dapper row from an
            // untyped query), every row is treated as one, and only non-empty string values are
            // rewritten.
            if (objects[0] is IDictionary<string, object>)
            {
                foreach (var obj in objects)
                {
                    var objDic = obj as IDictionary<string, object>;
                    // The keys are copied to a list first because values are assigned while
                    // looping, and the key collection must not be enumerated while it is being
                    // changed.
                    foreach (var key in objDic.Keys.ToList())
                        if (objDic[key] is string)
                        {
                            var text = objDic[key].ToStringEmpty();
                            if (text != string.Empty) objDic[key] = text.ConvertArabicToPersian();
                        }
                }
            }
            else
            {
                // For typed rows, only public instance string properties that can be both read and
                // written are converted, one property at a time across all rows.
                var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(x => x.PropertyType == typeof(string) && x.CanRead && x.CanWrite);
                foreach (var property in properties)
                    foreach (var obj in objects)
                    {
                        var value = ((string)property.GetValue(obj)).ConvertArabicToPersian();
                        property.SetValue(obj, value);
                    }
            }
        }

        return objects;
    }

    #endregion

    #endregion
}
