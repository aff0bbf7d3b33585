// Stand-in, not the program's own code: the SQL Server server, which can't run here. An ADO.NET
// provider (factory, connection, command, parameters, reader, transaction) that takes the T-SQL the
// program sends, parses it with ScriptDom and runs it on SQLite (Microsoft.Data.Sqlite): one SQLite
// file a database, named by the connection string's initial catalog, in the folder that the setting
// SqlServerStandIn:DataFolder gives. A database with no file yet is made from the program's schema
// (RENNOTIA.Valtelix.Infrastructure/Database/*.sql, copied beside the program). Program.cs
// registers it under the name "Stubs.SqlServer", which the setting Configuration:DbProvider names.
using System.Collections;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Data.Sqlite;

namespace Stubs.SqlServer;

public static class SqlServerStandIn
{
    public const string ProviderName = "Stubs.SqlServer";
    public static string DataFolder { get; private set; } = Path.Combine(Path.GetTempPath(), "sqlserver-stand-in");
    public static string SchemaFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Database");

    public static void Register(string? dataFolder)
    {
        if (!string.IsNullOrEmpty(dataFolder)) DataFolder = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(DataFolder);
        DbProviderFactories.RegisterFactory(ProviderName, StandInFactory.Instance);
    }
}

public sealed class StandInFactory : DbProviderFactory
{
    public static readonly StandInFactory Instance = new();
    public override DbConnection CreateConnection() => new StandInConnection();
    public override DbCommand CreateCommand() => new StandInCommand();
    public override DbParameter CreateParameter() => new StandInParameter();
}

/// <summary>The error a statement ends in, as SqlException carries it.</summary>
public sealed class StandInSqlException(string message, int number = 50000, Exception? inner = null) : DbException(message, inner)
{
    public int Number { get; } = number;
    public override int ErrorCode => Number;
}

public sealed class StandInConnection : DbConnection
{
    private string _connectionString = "";
    private ConnectionState _state = ConnectionState.Closed;
    internal Session? Session;
    internal StandInTransaction? Transaction;

    public StandInConnection() { }
    public StandInConnection(string connectionString) => _connectionString = connectionString;

    [AllowNull]
    public override string ConnectionString { get => _connectionString; set => _connectionString = value ?? ""; }

    public override string Database
    {
        get
        {
            var b = new DbConnectionStringBuilder { ConnectionString = _connectionString };
            foreach (var key in new[] { "initial catalog", "database" })
                if (b.TryGetValue(key, out var v) && v?.ToString() is { Length: > 0 } s) return s;
            return "master";
        }
    }

    /// <summary>
    /// DataSource and ServerVersion are fixed strings here, while SqlConnection reports the server
    /// named in the connection string and the version that server sends.
    /// </summary>
    public override string DataSource => "stand-in";
    public override string ServerVersion => "16.00.0000";
    public override ConnectionState State => _state;

    public override void ChangeDatabase(string databaseName)
    {
        // A closed connection only has its catalog rewritten here, whereas
        // SqlConnection.ChangeDatabase throws InvalidOperationException unless the connection is
        // open.
        var b = new DbConnectionStringBuilder { ConnectionString = _connectionString };
        b["initial catalog"] = databaseName;
        _connectionString = b.ConnectionString;
        if (_state == ConnectionState.Open)
        {
            Session!.Conn.Dispose();
            Session = StandInDatabase.Get(Database).Open();
        }
    }

    public override void Open()
    {
        if (_state == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
        Session = StandInDatabase.Get(Database).Open();
        _state = ConnectionState.Open;
    }

    /// <summary>
    /// Opens synchronously and ignores the token, unlike SqlConnection.OpenAsync, which opens
    /// asynchronously and honours cancellation.
    /// </summary>
    public override Task OpenAsync(CancellationToken cancellationToken)
    {
        Open();
        return Task.CompletedTask;
    }

    public override void Close()
    {
        if (_state != ConnectionState.Open) return;
        Transaction?.Rollback();
        // Its temp tables go with its SQLite connection.
        Session?.Conn.Dispose();
        Session = null;
        _state = ConnectionState.Closed;
    }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
    {
        if (_state != ConnectionState.Open) throw new InvalidOperationException("BeginTransaction requires an open connection.");
        // A second BeginTransaction silently replaces the first here, while SqlConnection throws
        // InvalidOperationException because it does not support parallel transactions.
        Transaction = new StandInTransaction(this, isolationLevel);
        return Transaction;
    }

    protected override DbCommand CreateDbCommand() => new StandInCommand { Connection = this };

    protected override void Dispose(bool disposing)
    {
        if (disposing) Close();
        base.Dispose(disposing);
    }
}

public sealed class StandInTransaction : DbTransaction
{
    private readonly StandInConnection _connection;
    private readonly IsolationLevel _level;
    private bool _done;

    internal StandInTransaction(StandInConnection connection, IsolationLevel level)
    {
        _connection = connection;
        _level = level;
        var session = connection.Session!;
        lock (session.Gate) session.TxWanted = true;
    }

    protected override DbConnection DbConnection => _connection;
    public override IsolationLevel IsolationLevel => _level;

    public override void Commit() => End(true);
    public override void Rollback() => End(false);

    private void End(bool commit)
    {
        // Committing or rolling back a transaction that has already ended returns quietly here,
        // whereas SqlTransaction throws InvalidOperationException once it has completed.
        if (_done) return;
        _done = true;
        _connection.Transaction = null;
        var session = _connection.Session;
        if (session != null) session.TxWanted = false;
        if (session?.Tx == null) return;
        lock (session.Gate)
        {
            try
            {
                if (commit) session.Tx.Commit();
                else session.Tx.Rollback();
            }
            finally
            {
                session.Tx.Dispose();
                session.Tx = null;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && !_done) Rollback();
        base.Dispose(disposing);
    }
}

public sealed class StandInParameter : DbParameter
{
    /// <summary>
    /// With no type set, any value but a DateTime reports String here, while SqlParameter infers
    /// Int32, Guid, Decimal and others from the value.
    /// </summary>
    private DbType? _dbType;
    // A type never set is taken from the value, as SqlParameter takes it (Dapper leaves a DateTime's unset).
    public override DbType DbType { get => _dbType ?? (Value is DateTime ? DbType.DateTime : DbType.String); set => _dbType = value; }
    public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
    public override bool IsNullable { get; set; }
    [AllowNull] public override string ParameterName { get; set; } = "";
    public override int Size { get; set; }
    [AllowNull] public override string SourceColumn { get; set; } = "";
    public override bool SourceColumnNullMapping { get; set; }
    public override object? Value { get; set; }
    public override void ResetDbType() => _dbType = null;
}

public sealed class StandInParameterCollection : DbParameterCollection
{
    private readonly List<DbParameter> _items = new();
    public override int Count => _items.Count;
    public override object SyncRoot => _items;
    public override int Add(object value) { _items.Add((DbParameter)value); return _items.Count - 1; }
    public override void AddRange(Array values) { foreach (var v in values) Add(v!); }
    public override void Clear() => _items.Clear();
    public override bool Contains(object value) => _items.Contains((DbParameter)value);
    public override bool Contains(string value) => IndexOf(value) >= 0;
    public override void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
    public override IEnumerator GetEnumerator() => _items.GetEnumerator();
    public override int IndexOf(object value) => _items.IndexOf((DbParameter)value);
    public override int IndexOf(string parameterName) =>
        _items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), parameterName.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
    public override void Insert(int index, object value) => _items.Insert(index, (DbParameter)value);
    public override void Remove(object value) => _items.Remove((DbParameter)value);
    public override void RemoveAt(int index) => _items.RemoveAt(index);
    public override void RemoveAt(string parameterName) => _items.RemoveAt(IndexOf(parameterName));
    protected override DbParameter GetParameter(int index) => _items[index];
    protected override DbParameter GetParameter(string parameterName) => _items[IndexOf(parameterName)];
    protected override void SetParameter(int index, DbParameter value) => _items[index] = value;
    protected override void SetParameter(string parameterName, DbParameter value) => _items[IndexOf(parameterName)] = value;
}

public sealed class StandInCommand : DbCommand
{
    private readonly StandInParameterCollection _parameters = new();

    [AllowNull] public override string CommandText { get; set; } = "";
    public override int CommandTimeout { get; set; } = 30;
    public override CommandType CommandType { get; set; } = CommandType.Text;
    public override bool DesignTimeVisible { get; set; }
    public override UpdateRowSource UpdatedRowSource { get; set; }
    protected override DbConnection? DbConnection { get; set; }
    protected override DbParameterCollection DbParameterCollection => _parameters;
    protected override DbTransaction? DbTransaction { get; set; }

    /// <summary>
    /// Cancel and Prepare do nothing here and CommandTimeout is never enforced, while SqlCommand
    /// cancels, prepares and times out against the server.
    /// </summary>
    public override void Cancel() { }
    public override void Prepare() { }
    protected override DbParameter CreateDbParameter() => new StandInParameter();

    private StandInConnection Conn => DbConnection as StandInConnection is { State: ConnectionState.Open } c ? c
        : throw new InvalidOperationException("The command needs an open stand-in connection.");

    private BatchResult Run()
    {
        var conn = Conn;
        var values = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        foreach (DbParameter p in _parameters)
            if (p.Direction != ParameterDirection.ReturnValue)
                values[p.ParameterName.TrimStart('@')] = p.Value;
        var result = StandInDatabase.Execute(conn.Session!, CommandText, CommandType == CommandType.StoredProcedure, values);
        foreach (DbParameter p in _parameters)
        {
            if (p.Direction == ParameterDirection.ReturnValue) p.Value = result.ReturnValue ?? 0;
            else if (p.Direction != ParameterDirection.Input && result.Outputs.TryGetValue(p.ParameterName.TrimStart('@'), out var v))
                p.Value = v == null ? DBNull.Value : AsDbType(v, p.DbType);
        }
        return result;
    }

    // An output value comes back in the type its parameter declares, as SqlClient gives it.
    private static object AsDbType(object v, DbType type)
    {
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        return type switch
        {
            DbType.Int32 => Convert.ToInt32(v, inv),
            DbType.Int64 => Convert.ToInt64(v, inv),
            DbType.Int16 => Convert.ToInt16(v, inv),
            DbType.Byte => Convert.ToByte(v, inv),
            DbType.Boolean => Convert.ToInt64(v, inv) != 0,
            DbType.Decimal or DbType.Currency => Convert.ToDecimal(v, inv),
            DbType.Double => Convert.ToDouble(v, inv),
            DbType.DateTime or DbType.DateTime2 or DbType.Date => TSqlFunctions.Date(v),
            DbType.String or DbType.AnsiString or DbType.StringFixedLength or DbType.AnsiStringFixedLength => TSqlFunctions.Str(v),
            _ => v
        };
    }

    public override int ExecuteNonQuery() => Run().RowsAffected;

    public override object? ExecuteScalar()
    {
        var r = Run();
        // The first result set that has any rows is taken, so empty leading sets are skipped,
        // while SqlCommand.ExecuteScalar reads only the first result set and gives null if it is
        // empty.
        var first = r.Results.FirstOrDefault(t => t.Rows.Count > 0);
        return first == null ? null : first.Rows[0][0];
    }

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
        var r = Run();
        // The behavior is ignored, so CommandBehavior.CloseConnection does not close the
        // connection when the reader closes, unlike SqlCommand.
        return new StandInDataReader(r.Results, r.RowsAffected);
    }
}

/// <summary>One result set: names (which may repeat, as SQL Server's may), column types and rows.</summary>
internal sealed class ResultTable
{
    public string[] Names = Array.Empty<string>();
    public Type[] Types = Array.Empty<Type>();
    public string[] TypeNames = Array.Empty<string>();
    public List<object[]> Rows = new();
}

internal sealed class BatchResult
{
    public List<ResultTable> Results = new();
    public int RowsAffected = -1;
    public object? ReturnValue;
    public Dictionary<string, object?> Outputs = new(StringComparer.OrdinalIgnoreCase);
}

public sealed class StandInDataReader : DbDataReader
{
    private readonly List<ResultTable> _tables;
    private readonly int _affected;
    private int _table;
    private int _row = -1;
    private bool _closed;

    internal StandInDataReader(List<ResultTable> tables, int affected)
    {
        _tables = tables;
        _affected = affected;
    }

    private ResultTable? Current => _table < _tables.Count ? _tables[_table] : null;
    private object[] Row => Current!.Rows[_row];

    public override int FieldCount => Current?.Names.Length ?? 0;
    public override bool HasRows => Current?.Rows.Count > 0;
    public override bool IsClosed => _closed;
    public override int RecordsAffected => _affected;
    public override int Depth => 0;
    public override object this[int ordinal] => GetValue(ordinal);
    public override object this[string name] => GetValue(GetOrdinal(name));

    public override bool Read()
    {
        if (Current == null || _row + 1 >= Current.Rows.Count) { _row = Current?.Rows.Count ?? 0; return false; }
        _row++;
        return true;
    }

    public override bool NextResult()
    {
        _table++;
        _row = -1;
        return _table < _tables.Count;
    }

    public override void Close() => _closed = true;
    public override string GetName(int ordinal) => Current!.Names[ordinal];
    public override int GetOrdinal(string name)
    {
        var i = Array.FindIndex(Current!.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        return i >= 0 ? i : throw new IndexOutOfRangeException(name);
    }
    public override Type GetFieldType(int ordinal) => Current!.Types[ordinal];
    public override string GetDataTypeName(int ordinal) => Current!.TypeNames[ordinal];
    public override object GetValue(int ordinal) => Row[ordinal];
    public override int GetValues(object[] values)
    {
        var n = Math.Min(values.Length, FieldCount);
        Array.Copy(Row, values, n);
        return n;
    }
    public override bool IsDBNull(int ordinal) => Row[ordinal] is DBNull;
    /// <summary>
    /// These getters convert whatever value is stored, whereas SqlDataReader throws
    /// InvalidCastException when the column's type does not match the getter.
    /// </summary>
    public override bool GetBoolean(int ordinal) => Convert.ToBoolean(Row[ordinal]);
    public override byte GetByte(int ordinal) => Convert.ToByte(Row[ordinal]);
    public override char GetChar(int ordinal) => Convert.ToChar(Row[ordinal]);
    public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(Row[ordinal], System.Globalization.CultureInfo.InvariantCulture);
    public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(Row[ordinal], System.Globalization.CultureInfo.InvariantCulture);
    public override double GetDouble(int ordinal) => Convert.ToDouble(Row[ordinal], System.Globalization.CultureInfo.InvariantCulture);
    public override float GetFloat(int ordinal) => Convert.ToSingle(Row[ordinal], System.Globalization.CultureInfo.InvariantCulture);
    public override Guid GetGuid(int ordinal) => Row[ordinal] is Guid g ? g : Guid.Parse(Row[ordinal].ToString()!);
    public override short GetInt16(int ordinal) => Convert.ToInt16(Row[ordinal]);
    public override int GetInt32(int ordinal) => Convert.ToInt32(Row[ordinal]);
    public override long GetInt64(int ordinal) => Convert.ToInt64(Row[ordinal]);
    public override string GetString(int ordinal) => Convert.ToString(Row[ordinal], System.Globalization.CultureInfo.InvariantCulture)!;
    public override long GetBytes(int ordinal, long dataOffset, byte[]? buffer, int bufferOffset, int length)
    {
        var data = (byte[])Row[ordinal];
        if (buffer == null) return data.Length;
        var n = (int)Math.Min(length, data.Length - dataOffset);
        Array.Copy(data, dataOffset, buffer, bufferOffset, n);
        return n;
    }
    public override long GetChars(int ordinal, long dataOffset, char[]? buffer, int bufferOffset, int length)
    {
        var data = GetString(ordinal);
        if (buffer == null) return data.Length;
        var n = (int)Math.Min(length, data.Length - dataOffset);
        data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
        return n;
    }
    public override IEnumerator GetEnumerator() => new DbEnumerator(this);
}
