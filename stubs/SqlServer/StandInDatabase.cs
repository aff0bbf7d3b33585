// Stand-in, not the program's own code: part of the SQL Server stand-in (see SqlServerStandIn.cs).
// One database: its SQLite file, the one SQLite connection the process shares for it, its stored
// procedures and functions (kept as their CREATE text in __routines), and the making of a new file
// from the schema.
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

internal sealed class StandInDatabase
{
    private static readonly ConcurrentDictionary<string, Lazy<StandInDatabase>> All = new(StringComparer.OrdinalIgnoreCase);
    private static readonly ConcurrentDictionary<string, TSqlScript> Parsed = new();
    private static string[]? _schemaCatalogs;

    public readonly string Catalog;
    public readonly string FilePath;
    public readonly SqliteConnection Conn;
    public readonly object Gate = new();
    public SqliteTransaction? Tx;
    private readonly SemaphoreSlim _txGate = new(1, 1);
    private readonly Dictionary<string, Routine> _routines = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, string> _attached = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, string[]> _columns = new(StringComparer.OrdinalIgnoreCase);
    public readonly Dictionary<TSqlFragment, object> Translations = new(ReferenceEqualityComparer.Instance);
    public long LastIdentity;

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
        Conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        Conn.Open();
        Exec("PRAGMA journal_mode=WAL; PRAGMA busy_timeout=30000; PRAGMA foreign_keys=OFF; PRAGMA recursive_triggers=OFF;");
        TSqlFunctions.Register(Conn, this);
        Exec("CREATE TABLE IF NOT EXISTS __routines (name TEXT PRIMARY KEY COLLATE NOCASE, text TEXT)");
        lock (Gate)
        {
            foreach (var other in SchemaCatalogs())
                if (!other.Equals(catalog, StringComparison.OrdinalIgnoreCase)) AttachName(other);
            if (isNew) CreateFromSchema();
            LoadRoutines();
        }
    }

    private void Exec(string sql)
    {
        using var cmd = Conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.Transaction = Tx;
        cmd.ExecuteNonQuery();
    }

    public bool IsSelf(string name) => name.Equals(Catalog, StringComparison.OrdinalIgnoreCase);

    /// <summary>Another database, reached through ATTACH under its own name.</summary>
    public string AttachName(string name)
    {
        if (_attached.ContainsKey(name)) return name;
        var other = Get(name);
        using var cmd = Conn.CreateCommand();
        cmd.CommandText = "ATTACH DATABASE @file AS " + TSqlTranslator.Quote(name);
        cmd.Parameters.AddWithValue("@file", other.FilePath);
        cmd.ExecuteNonQuery();
        _attached[name] = other.FilePath;
        return name;
    }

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

    private void CreateFromSchema()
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
        using var tx = Conn.BeginTransaction();
        Tx = tx;
        try
        {
            var runner = new Runner(this, null, new BatchResult());
            foreach (var st in mine.OrderBy(Pass)) runner.RunTop(st);
            tx.Commit();
        }
        finally { Tx = null; }
    }

    public static TSqlScript Parse(string sql)
    {
        if (Parsed.TryGetValue(sql, out var s)) return s;
        var parser = new TSql170Parser(true);
        var fragment = parser.Parse(new StringReader(sql), out var errors);
        if (errors.Count > 0)
            throw new StandInSqlException("Incorrect syntax: " + string.Join("; ", errors.Select(e => $"line {e.Line}: {e.Message}")), 102);
        s = (TSqlScript)fragment;
        if (Parsed.Count > 20000) Parsed.Clear();
        Parsed[sql] = s;
        return s;
    }

    // ---------- routines ----------

    private void LoadRoutines()
    {
        var texts = new List<string>();
        using (var cmd = Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT text FROM __routines";
            cmd.Transaction = Tx;
            using var r = cmd.ExecuteReader();
            while (r.Read()) texts.Add(r.GetString(0));
        }
        foreach (var t in texts) AddRoutine(t, store: false);
    }

    public Routine? GetRoutine(string name) => _routines.TryGetValue(name, out var r) ? r : null;

    public void AddRoutine(string text, bool store = true)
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
                if (f.ReturnType is ScalarFunctionReturnType)
                    Conn.CreateFunction<object?>(routine.Name, args => CallScalar(routine, args));
                break;
            default:
                throw TSqlTranslator.Unsupported(st, "routine");
        }
        _routines[routine.Name] = routine;
        Translations.Clear();
        if (store)
        {
            using var cmd = Conn.CreateCommand();
            cmd.Transaction = Tx;
            cmd.CommandText = "INSERT OR REPLACE INTO __routines (name, text) VALUES (@n, @t)";
            cmd.Parameters.AddWithValue("@n", routine.Name);
            cmd.Parameters.AddWithValue("@t", text);
            cmd.ExecuteNonQuery();
        }
    }

    public void DropRoutine(string name)
    {
        _routines.Remove(name);
        using var cmd = Conn.CreateCommand();
        cmd.Transaction = Tx;
        cmd.CommandText = "DELETE FROM __routines WHERE name = @n";
        cmd.Parameters.AddWithValue("@n", name);
        cmd.ExecuteNonQuery();
    }

    private object? CallScalar(Routine routine, object?[] args)
    {
        var runner = new Runner(this, null, new BatchResult());
        var value = runner.CallFunction(routine, args);
        return TSqlFunctions.ToSqlite(value);
    }

    // ---------- tables ----------

    public string[] Columns(string table, string? database)
    {
        var key = (database ?? "") + "." + table;
        if (_columns.TryGetValue(key, out var cols)) return cols;
        var list = new List<string>();
        using var cmd = Conn.CreateCommand();
        cmd.Transaction = Tx;
        cmd.CommandText = "SELECT name FROM pragma_table_info(@t" + (database != null && !IsSelf(database) ? ", @d" : "") + ")";
        cmd.Parameters.AddWithValue("@t", table);
        if (database != null && !IsSelf(database)) cmd.Parameters.AddWithValue("@d", database);
        using (var r = cmd.ExecuteReader())
            while (r.Read()) list.Add(r.GetString(0));
        return _columns[key] = list.ToArray();
    }

    public void SchemaChanged()
    {
        _columns.Clear();
        Translations.Clear();
    }

    public void DropTables(IEnumerable<string> names)
    {
        lock (Gate)
        {
            foreach (var n in names)
            {
                try { Exec("DROP TABLE IF EXISTS temp." + TSqlTranslator.Quote(n)); }
                catch (SqliteException) { }
            }
            SchemaChanged();
        }
    }

    // ---------- transactions and batches ----------

    public void BeginTransaction()
    {
        if (!_txGate.Wait(TimeSpan.FromSeconds(60)))
            throw new StandInSqlException("Lock request time out period exceeded: another transaction holds the database.", 1222);
        lock (Gate) Tx = Conn.BeginTransaction();
    }

    public void EndTransaction(bool commit)
    {
        lock (Gate)
        {
            try
            {
                if (commit) Tx?.Commit();
                else Tx?.Rollback();
            }
            finally
            {
                Tx?.Dispose();
                Tx = null;
                _txGate.Release();
            }
        }
    }

    internal BatchResult Execute(StandInConnection conn, string text, bool isProcedure, Dictionary<string, object?> parameters)
    {
        var result = new BatchResult();
        lock (Gate)
        {
            var runner = new Runner(this, conn, result);
            try
            {
                if (isProcedure) runner.RunProcedureCall(text, parameters);
                else runner.RunBatch(text, parameters);
            }
            catch (SqliteException e)
            {
                throw new StandInSqlException(e.Message, e.SqliteErrorCode, e);
            }
        }
        return result;
    }
}
