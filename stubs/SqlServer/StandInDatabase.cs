// Stand-in, not the program's own code: part of the SQL Server stand-in (see SqlServerStandIn.cs).
// One database: its SQLite file, its stored procedures and functions (kept as their CREATE text in
// __routines), and the making of a new file from the schema. Each open connection is a Session: its
// own SQLite connection (so its own temp tables and transaction, as a SQL Server session has).
using System.Collections.Concurrent;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Stubs.SqlServer;

internal sealed class Routine
{
    public string Name = "";
    public string Text = "";
    public CreateProcedureStatement? Procedure;
    public CreateFunctionStatement? Function;
}

internal sealed class Session
{
    public StandInDatabase Db = null!;
    public SqliteConnection Conn = null!;
    public SqliteTransaction? Tx;
    // A transaction the program began: SQLite's is begun at the first batch that may write, so the
    // reads before it see what others committed meanwhile (SQL Server's read committed), not a snapshot.
    public bool TxWanted;
    public long LastIdentity;
    public readonly object Gate = new();
}

internal sealed class StandInDatabase
{
    private static readonly ConcurrentDictionary<string, Lazy<StandInDatabase>> All = new(StringComparer.OrdinalIgnoreCase);
    private static readonly ConcurrentDictionary<string, TSqlScript> Parsed = new();
    private static string[]? _schemaCatalogs;

    public readonly string Catalog;
    public readonly string FilePath;
    private readonly object _gate = new();
    private readonly Dictionary<string, Routine> _routines = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, string> _attached = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, string[]> _columns = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<TSqlFragment, object> _translations = new(ReferenceEqualityComparer.Instance);

    public static StandInDatabase Get(string catalog)
    {
        var path = Path.Combine(SqlServerStandIn.DataFolder, catalog + ".db");
        return All.GetOrAdd(path, p => new Lazy<StandInDatabase>(() => new StandInDatabase(catalog, p))).Value;
    }

    private StandInDatabase(string catalog, string path)
    {
        Catalog = catalog;
        FilePath = path;
        var isNew = !File.Exists(path);
        var session = Open(attach: false);
        try
        {
            Exec(session, "CREATE TABLE IF NOT EXISTS __routines (name TEXT PRIMARY KEY COLLATE NOCASE, text TEXT)");
            // The database's extended properties (sp_addextendedproperty, fn_listextendedproperty).
            Exec(session, "CREATE TABLE IF NOT EXISTS __extended_properties (name TEXT PRIMARY KEY COLLATE NOCASE, value)");
            // A database the schema names by USE is made on its own: the others are made with, and attach to, the main one
            // (two such databases would otherwise each wait for the other).
            if (!SchemaCatalogs().Contains(catalog, StringComparer.OrdinalIgnoreCase))
            {
                foreach (var other in SchemaCatalogs())
                    if (!IsSelf(other)) Get(other);
                Attach(session);
            }
            if (isNew) CreateFromSchema(session);
            LoadRoutines(session);
        }
        finally { session.Conn.Dispose(); }
    }

    /// <summary>A new session: its SQLite connection, with the functions, the collation and the other databases.</summary>
    public Session Open(bool attach = true)
    {
        var session = new Session { Db = this };
        session.Conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = FilePath, Pooling = false }.ToString());
        session.Conn.Open();
        // A name SQL Server doesn't know is an error there, never a string, as SQLite's double-quoted names would read it.
        SQLitePCL.raw.sqlite3_db_config(session.Conn.Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DML, 0, out int _);
        SQLitePCL.raw.sqlite3_db_config(session.Conn.Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DDL, 0, out int _);
        // With foreign_keys off, SQLite here accepts a row that breaks a FOREIGN KEY, where SQL
        // Server rejects it.
        Exec(session, "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000; PRAGMA foreign_keys=OFF;");
        TSqlFunctions.Register(session.Conn, session);
        if (attach)
        {
            Attach(session);
            lock (_gate)
                foreach (var r in _routines.Values) RegisterFunction(session, r);
        }
        return session;
    }

    private void Attach(Session session)
    {
        foreach (var other in SchemaCatalogs())
        {
            if (IsSelf(other)) continue;
            using var cmd = session.Conn.CreateCommand();
            cmd.CommandText = "ATTACH DATABASE @file AS " + TSqlTranslator.Quote(other);
            cmd.Parameters.AddWithValue("@file", Get(other).FilePath);
            cmd.ExecuteNonQuery();
        }
    }

    private static void Exec(Session session, string sql)
    {
        using var cmd = session.Conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.Transaction = session.Tx;
        cmd.ExecuteNonQuery();
    }

    public bool IsSelf(string name) => name.Equals(Catalog, StringComparison.OrdinalIgnoreCase);

    /// <summary>Another database, reached through ATTACH under its own name.</summary>
    public string AttachName(string name) =>
        SchemaCatalogs().Contains(name, StringComparer.OrdinalIgnoreCase) ? name
            : throw new StandInSqlException($"Database '{name}' does not exist.", 911);

    /// <summary>The databases the schema names by USE: each is made beside the main one.</summary>
    private static string[] SchemaCatalogs()
    {
        if (_schemaCatalogs != null) return _schemaCatalogs;
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (Directory.Exists(SqlServerStandIn.SchemaFolder))
            foreach (var f in Directory.GetFiles(SqlServerStandIn.SchemaFolder, "*.sql"))
                foreach (Match m in Regex.Matches(File.ReadAllText(f), @"^\s*USE\s+\[?(\w+)\]?", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    names.Add(m.Groups[1].Value);
        return _schemaCatalogs = names.ToArray();
    }

    // ---------- the schema ----------

    private void CreateFromSchema(Session session)
    {
        if (!Directory.Exists(SqlServerStandIn.SchemaFolder)) return;
        var named = SchemaCatalogs();
        var mine = new List<TSqlStatement>();
        foreach (var file in Directory.GetFiles(SqlServerStandIn.SchemaFolder, "*.sql").OrderBy(f => Path.GetFileName(f) == "Shared.sql" ? 0 : 1).ThenBy(f => f, StringComparer.Ordinal))
        {
            var script = Parse(File.ReadAllText(file));
            string? use = null;
            foreach (var batch in script.Batches)
                foreach (var st in batch.Statements)
                {
                    if (st is UseStatement u) { use = u.DatabaseName.Value; continue; }
                    var forMe = use == null ? !named.Contains(Catalog, StringComparer.OrdinalIgnoreCase) : IsSelf(use);
                    if (forMe) mine.Add(st);
                }
        }
        int Pass(TSqlStatement s) => s switch
        {
            CreateTableStatement => 0,
            CreateFunctionStatement or CreateProcedureStatement => 1,
            CreateViewStatement => 2,
            _ => 3
        };
        using var tx = session.Conn.BeginTransaction();
        session.Tx = tx;
        try
        {
            var runner = new Runner(session, new BatchResult());
            // The statements run grouped by kind (tables, then functions and procedures, then
            // views, then the rest), not in the order the script gives them as SQL Server runs
            // them.
            foreach (var st in mine.OrderBy(Pass)) runner.RunTop(st);
            tx.Commit();
        }
        finally { session.Tx = null; }
    }

    public static TSqlScript Parse(string sql)
    {
        if (Parsed.TryGetValue(sql, out var s)) return s;
        var parser = new TSql170Parser(true);
        var fragment = parser.Parse(new StringReader(sql), out var errors);
        if (errors.Count > 0)
            throw new StandInSqlException("Incorrect syntax: " + string.Join("; ", errors.Select(e => $"line {e.Line}: {e.Message}: " + sql.Split('\n').ElementAtOrDefault(e.Line - 1)?.Trim())), 102);
        s = (TSqlScript)fragment;
        if (Parsed.Count > 20000) Parsed.Clear();
        Parsed[sql] = s;
        return s;
    }

    // ---------- routines ----------

    private void LoadRoutines(Session session)
    {
        var texts = new List<string>();
        using (var cmd = session.Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT text FROM __routines";
            using var r = cmd.ExecuteReader();
            while (r.Read()) texts.Add(r.GetString(0));
        }
        foreach (var t in texts) AddRoutine(session, t, store: false);
    }

    public Routine? GetRoutine(string name)
    {
        lock (_gate) return _routines.TryGetValue(name, out var r) ? r : null;
    }

    private void RegisterFunction(Session session, Routine routine)
    {
        if (routine.Function?.ReturnType is ScalarFunctionReturnType)
            session.Conn.CreateFunction<object?>(routine.Name, args => CallScalar(session, routine, args));
    }

    public void AddRoutine(Session session, string text, bool store = true)
    {
        var st = Parse(text).Batches.SelectMany(b => b.Statements).First();
        var routine = new Routine { Text = text };
        switch (st)
        {
            case CreateProcedureStatement p:
                routine.Name = p.ProcedureReference.Name.BaseIdentifier.Value;
                routine.Procedure = p;
                break;
            case CreateFunctionStatement f:
                routine.Name = f.Name.BaseIdentifier.Value;
                routine.Function = f;
                RegisterFunction(session, routine);
                break;
            default:
                throw TSqlTranslator.Unsupported(st, "routine");
        }
        lock (_gate)
        {
            _routines[routine.Name] = routine;
            _translations.Clear();
        }
        if (store)
        {
            using var cmd = session.Conn.CreateCommand();
            cmd.Transaction = session.Tx;
            cmd.CommandText = "INSERT OR REPLACE INTO __routines (name, text) VALUES (@n, @t)";
            cmd.Parameters.AddWithValue("@n", routine.Name);
            cmd.Parameters.AddWithValue("@t", text);
            cmd.ExecuteNonQuery();
        }
    }

    public void DropRoutine(Session session, string name)
    {
        lock (_gate) _routines.Remove(name);
        using var cmd = session.Conn.CreateCommand();
        cmd.Transaction = session.Tx;
        cmd.CommandText = "DELETE FROM __routines WHERE name = @n";
        cmd.Parameters.AddWithValue("@n", name);
        cmd.ExecuteNonQuery();
    }

    private static object? CallScalar(Session session, Routine routine, object?[] args)
    {
        var runner = new Runner(session, new BatchResult());
        var value = runner.CallFunction(routine, args);
        return TSqlFunctions.ToSqlite(value);
    }

    // ---------- tables ----------

    public string[] Columns(Session session, string table, string? database)
    {
        var key = (database ?? "") + "." + table;
        lock (_gate)
            if (_columns.TryGetValue(key, out var cols)) return cols;
        var list = new List<string>();
        using var cmd = session.Conn.CreateCommand();
        cmd.Transaction = session.Tx;
        cmd.CommandText = "SELECT name FROM pragma_table_info(@t" + (database != null && !IsSelf(database) ? ", @d" : "") + ")";
        cmd.Parameters.AddWithValue("@t", table);
        if (database != null && !IsSelf(database)) cmd.Parameters.AddWithValue("@d", database);
        using (var r = cmd.ExecuteReader())
            while (r.Read()) list.Add(r.GetString(0));
        lock (_gate) return _columns[key] = list.ToArray();
    }

    public void SchemaChanged()
    {
        lock (_gate)
        {
            _columns.Clear();
            _translations.Clear();
        }
    }

    public bool TryTranslation(TSqlFragment key, out object? value)
    {
        lock (_gate) return _translations.TryGetValue(key, out value);
    }

    public void SetTranslation(TSqlFragment key, object value)
    {
        lock (_gate) _translations[key] = value;
    }

    // ---------- batches ----------

    private static readonly Regex MayWrite = new(@"\b(INSERT|UPDATE|DELETE|MERGE|EXEC|EXECUTE|CREATE|DROP|ALTER|TRUNCATE|INTO)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    internal static BatchResult Execute(Session session, string text, bool isProcedure, Dictionary<string, object?> parameters)
    {
        var result = new BatchResult();
        lock (session.Gate)
        {
            var runner = new Runner(session, result);
            try
            {
                if (session.TxWanted && session.Tx == null && (isProcedure || MayWrite.IsMatch(text)))
                    session.Tx = session.Conn.BeginTransaction(deferred: true);
                if (isProcedure) runner.RunProcedureCall(text, parameters);
                else runner.RunBatch(text, parameters);
            }
            catch (SqliteException e)
            {
                // The error number passed on is SQLite's result code, not the number SQL Server
                // gives for the same failure, such as 2627 for a duplicate primary key.
                throw new StandInSqlException(e.Message, e.SqliteErrorCode, e);
            }
        }
        return result;
    }
}
