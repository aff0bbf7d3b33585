// Stand-in, not the program's own code: part of the SQL Server stand-in (see SqlServerStandIn.cs).
// Runs a T-SQL batch: its control flow (DECLARE, SET, SELECT @v =, IF/ELSE, WHILE, BEGIN...END,
// RETURN, TRY/CATCH), table variables and temp tables, stored procedures and functions; each data
// statement goes to SQLite as TSqlTranslator writes it, with the variables bound as parameters.
using System.Data;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using ColumnType = Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType;

namespace Stubs.SqlServer;

internal sealed class Runner
{
    private enum Flow { Next, Break, Continue, Return }

    private sealed class Variable
    {
        public string Type = "";
        public object? Value;
    }

    private sealed class Frame
    {
        public readonly Dictionary<string, Variable> Vars = new(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> Tables = new(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> Temp = new();
        public object? ReturnValue;
    }

    private static long _tableCounter;
    private static readonly Regex ParamRef = new(@"@[A-Za-z0-9_$#@]+", RegexOptions.Compiled);
    private static readonly Regex TablePlaceholder = new(@"\{\{(tv|tf):([^}]+)\}\}", RegexOptions.Compiled);

    private readonly Session _session;
    private readonly StandInDatabase _db;
    private readonly BatchResult _result;
    private Frame _frame = new();
    private bool _nocount;
    private long _rowcount;
    private int _savepoints;
    private List<(Routine Routine, List<string> Args)> _tableFunctions = new();

    public Runner(Session session, BatchResult result)
    {
        _session = session;
        _db = session.Db;
        _result = result;
    }

    private TSqlTranslator Translator() => new(_session);

    // ---------- entry points ----------

    public void RunBatch(string text, Dictionary<string, object?> parameters)
    {
        foreach (var p in parameters) _frame.Vars["@" + p.Key.TrimStart('@').ToLowerInvariant()] = new Variable { Value = p.Value };
        var script = StandInDatabase.Parse(text);
        try
        {
            foreach (var batch in script.Batches)
                foreach (var st in batch.Statements)
                    if (Run(st) == Flow.Return) return;
        }
        finally
        {
            DropFrameTables(_frame, keepTemp: true);
            // A batch's output parameters come back with the values the batch left in them.
            foreach (var p in parameters) _result.Outputs[p.Key.TrimStart('@')] = _frame.Vars["@" + p.Key.TrimStart('@').ToLowerInvariant()].Value;
        }
    }

    public void RunTop(TSqlStatement st) => Run(st);

    public void RunProcedureCall(string name, Dictionary<string, object?> parameters)
    {
        var parts = name.Split('.');
        var routine = FindProcedure(parts[^1].Trim('[', ']'));
        var args = parameters.ToDictionary(p => "@" + p.Key.TrimStart('@'), p => p.Value, StringComparer.OrdinalIgnoreCase);
        var outputs = routine.Procedure!.Parameters.Where(p => p.Modifier == ParameterModifier.Output).Select(p => p.VariableName.Value).ToList();
        var (ret, outs) = CallProcedure(routine, args, new List<object?>(), outputs);
        _result.ReturnValue = ret;
        foreach (var o in outs) _result.Outputs[o.Key.TrimStart('@')] = o.Value;
    }

    private Routine FindProcedure(string name) =>
        _db.GetRoutine(name) is { Procedure: not null } r ? r
            : throw new StandInSqlException($"Could not find stored procedure '{name}'.", 2812);

    // ---------- statements ----------

    private Flow Run(TSqlStatement st)
    {
        switch (st)
        {
            case SelectStatement s: RunSelect(s); return Flow.Next;
            case InsertStatement i: RunInsert(i); return Flow.Next;
            // The table functions the statement reads (a subquery's FROM) are filled from its own translator.
            case UpdateStatement u: { var tr = Translator(); var sql = tr.Update(u); _tableFunctions = tr.TableFunctions; RunDml(u, sql, null); return Flow.Next; }
            case DeleteStatement d: { var tr = Translator(); var sql = tr.Delete(d); _tableFunctions = tr.TableFunctions; RunDml(d, sql, null); return Flow.Next; }
            case MergeStatement m: throw TSqlTranslator.Unsupported(m, "MERGE");
            case DeclareVariableStatement dv:
                foreach (var d in dv.Declarations)
                {
                    var v = new Variable { Type = TSqlTranslator.TypeName(d.DataType) };
                    _frame.Vars[d.VariableName.Value.ToLowerInvariant()] = v;
                    if (d.Value != null) v.Value = Coerce(Scalar(d.Value), v.Type);
                }
                return Flow.Next;
            case DeclareTableVariableStatement dt:
                {
                    var name = dt.Body.VariableName.Value.ToLowerInvariant();
                    var physical = "__tv" + Interlocked.Increment(ref _tableCounter) + "_" + name.TrimStart('@');
                    SqlNonQuery(Translator().CreateTable(TSqlTranslator.Quote(physical), dt.Body.Definition, true, out _));
                    _frame.Tables[name] = physical;
                    _db.SchemaChanged();
                    return Flow.Next;
                }
            case SetVariableStatement sv: Assign(sv.Variable.Name, sv.AssignmentKind, Scalar(sv.Expression)); return Flow.Next;
            case IfStatement ifs:
                if (Truth(ifs.Predicate)) return Run(ifs.ThenStatement);
                return ifs.ElseStatement != null ? Run(ifs.ElseStatement) : Flow.Next;
            case WhileStatement w:
                {
                    var guard = 0;
                    while (Truth(w.Predicate))
                    {
                        // SQL Server puts no cap on a WHILE loop. This stub stops the batch with
                        // an error on the millionth pass.
                        if (++guard > 1_000_000) throw new StandInSqlException("WHILE ran a million times: stopped.");
                        var f = Run(w.Statement);
                        if (f == Flow.Break) break;
                        if (f == Flow.Return) return f;
                    }
                    return Flow.Next;
                }
            case BeginEndBlockStatement be:
                foreach (var s in be.StatementList.Statements)
                {
                    var f = Run(s);
                    if (f != Flow.Next) return f;
                }
                return Flow.Next;
            case BreakStatement: return Flow.Break;
            case ContinueStatement: return Flow.Continue;
            case ReturnStatement r:
                _frame.ReturnValue = r.Expression != null ? Scalar(r.Expression) : null;
                return Flow.Return;
            case TryCatchStatement tc:
                {
                    var savepoint = "tsql_try" + (++_savepoints);
                    SqlNonQuery("SAVEPOINT " + savepoint);
                    try
                    {
                        foreach (var s in tc.TryStatements.Statements)
                        {
                            var f = Run(s);
                            if (f != Flow.Next) { SqlNonQuery("RELEASE " + savepoint); return f; }
                        }
                        SqlNonQuery("RELEASE " + savepoint);
                    }
                    catch (Exception e) when (e is StandInSqlException or SqliteException or NotSupportedException)
                    {
                        // In SQL Server, an error inside TRY undoes only the failing statement,
                        // and work the block finished before it stays done unless a transaction is
                        // rolled back. This stub rolls back to the savepoint taken at TRY's start,
                        // so everything the block did is undone before CATCH runs.
                        SqlNonQuery("ROLLBACK TO " + savepoint);
                        SqlNonQuery("RELEASE " + savepoint);
                        _frame.Vars["@__error_message"] = new Variable { Value = e.Message };
                        foreach (var s in tc.CatchStatements.Statements)
                        {
                            var f = Run(s);
                            if (f != Flow.Next) return f;
                        }
                    }
                    return Flow.Next;
                }
            case ExecuteStatement ex: RunExecute(ex.ExecuteSpecification, null); return Flow.Next;
            case PredicateSetStatement ps:
                if ((ps.Options & SetOptions.NoCount) != 0) _nocount = ps.IsOn;
                return Flow.Next;
            // All of these are accepted and do nothing here. PRINT sends no message, WAITFOR does
            // not wait, SET ROWCOUNT does not limit rows, and USE does not change the database,
            // unlike SQL Server.
            case SetIdentityInsertStatement or SetTransactionIsolationLevelStatement or SetRowCountStatement or PrintStatement or SetCommandStatement or UseStatement or WaitForStatement:
                return Flow.Next;
            case BackupDatabaseStatement bk: RunBackup(bk); return Flow.Next;
            case RestoreStatement rs: RunRestore(rs); return Flow.Next;
            case ReconfigureStatement: TSqlFunctions.Reconfigure(); return Flow.Next;
            case BeginTransactionStatement:
                // Each BEGIN TRAN takes another savepoint with the same name, so COMMIT releases
                // only the newest one. @@TRANCOUNT, bound in Command, is never more than 1 here.
                SqlNonQuery("SAVEPOINT tsql_tran");
                return Flow.Next;
            case CommitTransactionStatement:
                SqlNonQuery("RELEASE tsql_tran");
                return Flow.Next;
            case RollbackTransactionStatement:
                // SQL Server's ROLLBACK undoes the whole transaction back to the outermost BEGIN
                // TRAN. Here it goes back only to the newest tsql_tran savepoint.
                SqlNonQuery("ROLLBACK TO tsql_tran");
                SqlNonQuery("RELEASE tsql_tran");
                return Flow.Next;
            case RaiseErrorStatement re:
                {
                    var severity = Convert.ToInt32(Scalar(re.SecondParameter), CultureInfo.InvariantCulture);
                    var message = Convert.ToString(Scalar(re.FirstParameter), CultureInfo.InvariantCulture) ?? "";
                    var args = re.OptionalParameters.Select(a => Scalar(a)).ToArray();
                    message = FormatMessage(message, args);
                    // Severity 10 or lower is silently dropped here, while SQL Server returns it
                    // as an informational message.
                    if (severity > 10) throw new StandInSqlException(message);
                    return Flow.Next;
                }
            case ThrowStatement th:
                // SQL Server's bare THROW re-raises the caught error with its own number. Here a
                // new error is built from the saved message text alone.
                if (th.Message == null) throw new StandInSqlException(Convert.ToString(_frame.Vars.GetValueOrDefault("@__error_message")?.Value) ?? "error");
                throw new StandInSqlException(Convert.ToString(Scalar(th.Message), CultureInfo.InvariantCulture) ?? "",
                    Convert.ToInt32(Scalar(th.ErrorNumber), CultureInfo.InvariantCulture));
            case CreateTableStatement ct:
                {
                    var name = ct.SchemaObjectName.BaseIdentifier.Value;
                    var temp = name.StartsWith('#');
                    SqlNonQuery(Translator().CreateTable(TSqlTranslator.Quote(name), ct.Definition, temp, out _));
                    if (temp) TrackTemp(name);
                    _db.SchemaChanged();
                    return Flow.Next;
                }
            case CreateViewStatement cv:
                SqlNonQuery("CREATE VIEW " + TSqlTranslator.Quote(cv.SchemaObjectName.BaseIdentifier.Value) + " AS " + Translator().Select(cv.SelectStatement));
                _db.SchemaChanged();
                return Flow.Next;
            case CreateIndexStatement ci:
                {
                    var table = ci.OnName.BaseIdentifier.Value;
                    // SQL Server fails when the index already exists, but IF NOT EXISTS makes this
                    // a silent no-op.
                    SqlNonQuery("CREATE " + (ci.Unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + TSqlTranslator.Quote(table + "_" + ci.Name.Value) + " ON " +
                                TSqlTranslator.Quote(table) + " (" + string.Join(", ", ci.Columns.Select(c => TSqlTranslator.Quote(c.Column.MultiPartIdentifier.Identifiers[^1].Value))) + ")");
                    return Flow.Next;
                }
            case CreateProcedureStatement or CreateFunctionStatement:
                _db.AddRoutine(_session, FragmentText(st));
                return Flow.Next;
            case DropTableStatement dt:
                foreach (var o in dt.Objects)
                {
                    SqlNonQuery("DROP TABLE " + (dt.IsIfExists ? "IF EXISTS " : "") + Translator().TableName(o));
                    _frame.Temp.Remove(o.BaseIdentifier.Value);
                }
                _db.SchemaChanged();
                return Flow.Next;
            case DropViewStatement dv:
                foreach (var o in dv.Objects) SqlNonQuery("DROP VIEW " + (dv.IsIfExists ? "IF EXISTS " : "") + TSqlTranslator.Quote(o.BaseIdentifier.Value));
                _db.SchemaChanged();
                return Flow.Next;
            case DropProcedureStatement dp:
                foreach (var o in dp.Objects) _db.DropRoutine(_session, o.BaseIdentifier.Value);
                return Flow.Next;
            case DropFunctionStatement df:
                foreach (var o in df.Objects) _db.DropRoutine(_session, o.BaseIdentifier.Value);
                return Flow.Next;
            case TruncateTableStatement tt:
                SqlNonQuery("DELETE FROM " + Translator().TableName(tt.TableName));
                return Flow.Next;
            default:
                throw TSqlTranslator.Unsupported(st);
        }
    }

    private static string FragmentText(TSqlFragment f)
    {
        var sb = new StringBuilder();
        for (var i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(f.ScriptTokenStream[i].Text);
        return sb.ToString();
    }

    private static string FormatMessage(string message, object?[] args)
    {
        var i = 0;
        // Each % specifier becomes the plain text of the next argument. Flags, width and precision
        // are ignored, unlike SQL Server, where %5d pads to five places. Specifiers with no
        // argument left become empty.
        return Regex.Replace(message, @"%[-+ 0#]*\d*(\.\d+)?[dsiuxXo]", _ => i < args.Length ? Convert.ToString(args[i++], CultureInfo.InvariantCulture) ?? "" : "");
    }

    // A temp table made in a procedure goes when it ends; one made by the batch stays with the connection.
    private void TrackTemp(string name)
    {
        if (_depth > 0) _frame.Temp.Add(name);
    }

    private int _depth;

    // ---------- SELECT ----------

    private void RunSelect(SelectStatement s)
    {
        if (s.QueryExpression is QuerySpecification spec && spec.SelectElements.Any(e => e is SelectSetVariable))
        {
            var copy = new QuerySpecification
            {
                UniqueRowFilter = spec.UniqueRowFilter, TopRowFilter = spec.TopRowFilter, FromClause = spec.FromClause, WhereClause = spec.WhereClause,
                GroupByClause = spec.GroupByClause, HavingClause = spec.HavingClause, OrderByClause = spec.OrderByClause, OffsetClause = spec.OffsetClause
            };
            var sets = spec.SelectElements.Cast<SelectSetVariable>().ToList();
            for (var i = 0; i < sets.Count; i++)
                copy.SelectElements.Add(new SelectScalarExpression { Expression = sets[i].Expression, ColumnName = new IdentifierOrValueExpression { Identifier = new Identifier { Value = "v" + i } } });
            var sb = new StringBuilder();
            var tr = Translator();
            tr.Ctes(s.WithCtesAndXmlNamespaces, sb);
            sb.Append(tr.Query(copy));
            var names = new HashSet<string>(sets.Select(x => x.Variable.Name), StringComparer.OrdinalIgnoreCase);
            var reads = new VariableFinder();
            foreach (var x in sets) x.Expression.Accept(reads);
            if (!reads.Names.Overlaps(names))
            {
                var table = SqlQuery(sb.ToString(), tr);
                // Each row assigns in turn; the last row's values stand.
                foreach (var row in table.Rows)
                    for (var i = 0; i < sets.Count; i++)
                        Assign(sets[i].Variable.Name, sets[i].AssignmentKind, row[i] is DBNull ? null : row[i]);
                _rowcount = table.Rows.Count;
                return;
            }
            // The values read the variables they set (SELECT @s = @s + x): row by row, each with the values before it.
            long n = 0;
            while (true)
            {
                var one = SqlQuery("SELECT * FROM (" + sb + ") LIMIT 1 OFFSET " + n, tr);
                if (one.Rows.Count == 0) break;
                for (var i = 0; i < sets.Count; i++)
                    Assign(sets[i].Variable.Name, sets[i].AssignmentKind, one.Rows[0][i] is DBNull ? null : one.Rows[0][i]);
                n++;
            }
            _rowcount = n;
            return;
        }
        var translator = Translator();
        var sql = Cached(s, () => translator.Select(s), translator);
        if (s.Into != null)
        {
            var name = s.Into.BaseIdentifier.Value;
            var temp = name.StartsWith('#');
            SqlNonQuery("CREATE " + (temp ? "TEMP " : "") + "TABLE " + translator.TableName(s.Into) + " AS " + sql, translator);
            if (temp) TrackTemp(name);
            _db.SchemaChanged();
            _rowcount = Changes();
            return;
        }
        var result = SqlQuery(sql, translator);
        _rowcount = result.Rows.Count;
        _result.Results.Add(result);
    }

    private string Cached(TSqlFragment key, Func<string> make, TSqlTranslator translator)
    {
        if (_db.TryTranslation(key, out var v) && v is (string text, List<(Routine, List<string>)> fns))
        {
            _tableFunctions = fns;
            return text;
        }
        var sql = make();
        _db.SetTranslation(key, (sql, translator.TableFunctions));
        _tableFunctions = translator.TableFunctions;
        return sql;
    }

    // ---------- INSERT / UPDATE / DELETE ----------

    private void RunInsert(InsertStatement st)
    {
        var spec = st.InsertSpecification;
        if (spec.InsertSource is ExecuteInsertSource exec)
        {
            var inner = new BatchResult();
            var saved = _result.Results.Count;
            RunExecute(exec.Execute, inner);
            var target = Translator();
            var cols = spec.Columns.Select(c => TSqlTranslator.Quote(c.MultiPartIdentifier.Identifiers[^1].Value)).ToList();
            var name = spec.Target is VariableTableReference v ? "{{tv:" + v.Variable.Name.ToLowerInvariant() + "}}" : target.TableName(((NamedTableReference)spec.Target).SchemaObject);
            long count = 0;
            foreach (var t in inner.Results)
                foreach (var row in t.Rows)
                {
                    var ps = row.Select((_, i) => "@__p" + i).ToList();
                    var sql = "INSERT INTO " + name + (cols.Count > 0 ? " (" + string.Join(", ", cols) + ")" : "") + " VALUES (" + string.Join(", ", ps) + ")";
                    for (var i = 0; i < row.Length; i++) _frame.Vars["@__p" + i] = new Variable { Value = row[i] is DBNull ? null : row[i] };
                    SqlNonQuery(sql);
                    count++;
                }
            _rowcount = count;
            return;
        }
        var translator = Translator();
        var text = Cached(st, () => translator.Insert(st, out _), translator);
        if (spec.OutputIntoClause != null)
        {
            RunOutputInto(translator, text, spec.OutputIntoClause, spec.Target);
            return;
        }
        RunDml(st, text, spec.Target);
    }

    /// <summary>OUTPUT ... INTO: runs the statement with its output rows returned and writes them into the INTO table.</summary>
    private void RunOutputInto(TSqlTranslator translator, string sql, OutputIntoClause into, TableReference target)
    {
        var rows = SqlQuery(sql, null);
        _rowcount = rows.Rows.Count;
        if (!_nocount && _depth == 0) _result.RowsAffected = (_result.RowsAffected < 0 ? 0 : _result.RowsAffected) + (int)_rowcount;
        if (_rowcount > 0) SetIdentity(target);
        var name = into.IntoTable is VariableTableReference v ? "{{tv:" + v.Variable.Name.ToLowerInvariant() + "}}"
            : into.IntoTable is NamedTableReference n ? translator.TableName(n.SchemaObject) : throw TSqlTranslator.Unsupported(into.IntoTable, "OUTPUT INTO target");
        var cols = into.IntoTableColumns.Select(c => TSqlTranslator.Quote(c.MultiPartIdentifier.Identifiers[^1].Value)).ToList();
        foreach (var row in rows.Rows)
        {
            var ps = row.Select((_, i) => "@__p" + i).ToList();
            for (var i = 0; i < row.Length; i++) _frame.Vars["@__p" + i] = new Variable { Value = row[i] is DBNull ? null : row[i] };
            SqlNonQuery("INSERT INTO " + name + (cols.Count > 0 ? " (" + string.Join(", ", cols) + ")" : "") + " VALUES (" + string.Join(", ", ps) + ")");
        }
    }

    private void RunDml(TSqlStatement st, string sql, TableReference? insertTarget)
    {
        if (!(sql.Contains(" RETURNING ")))
        {
            SqlNonQuery(sql);
            _rowcount = Changes();
        }
        else
        {
            var result = SqlQuery(sql, null);
            _rowcount = result.Rows.Count;
            _result.Results.Add(result);
        }
        if (!_nocount && _depth == 0) _result.RowsAffected = (_result.RowsAffected < 0 ? 0 : _result.RowsAffected) + (int)_rowcount;
        if (insertTarget != null && _rowcount > 0) SetIdentity(insertTarget);
    }

    private void SetIdentity(TableReference target)
    {
        string table;
        if (target is NamedTableReference n) table = n.SchemaObject.BaseIdentifier.Value;
        else if (target is VariableTableReference v && _frame.Tables.TryGetValue(v.Variable.Name, out var p)) table = p;
        else return;
        var column = IdentityColumn(table, n2: target is NamedTableReference nt ? nt.SchemaObject.DatabaseIdentifier?.Value : null);
        if (column == null) return;
        var prefix = target is NamedTableReference nn && nn.SchemaObject.DatabaseIdentifier != null && !_db.IsSelf(nn.SchemaObject.DatabaseIdentifier.Value)
            ? TSqlTranslator.Quote(nn.SchemaObject.DatabaseIdentifier.Value) + "." : "";
        var t = SqlQuery("SELECT " + TSqlTranslator.Quote(column) + " FROM " + prefix + TSqlTranslator.Quote(table) + " WHERE rowid = last_insert_rowid()", null);
        if (t.Rows.Count > 0 && t.Rows[0][0] is not DBNull) _session.LastIdentity = Convert.ToInt64(t.Rows[0][0], CultureInfo.InvariantCulture);
    }

    private string? IdentityColumn(string table, string? n2)
    {
        var schema = n2 != null && !_db.IsSelf(n2) ? TSqlTranslator.Quote(n2) + "." : table.StartsWith('#') || table.StartsWith("__tv") ? "temp." : "";
        var t = SqlQuery("SELECT sql FROM " + schema + "sqlite_master WHERE type = 'table' AND name = @__name COLLATE NOCASE", null, ("@__name", table));
        if (t.Rows.Count == 0 || t.Rows[0][0] is not string sql) return null;
        var m = Regex.Match(sql, "\"((?:[^\"]|\"\")+)\" INTEGER PRIMARY KEY AUTOINCREMENT");
        if (m.Success) return m.Groups[1].Value.Replace("\"\"", "\"");
        m = Regex.Match(sql, "TRIGGER \"__identity_[^\"]*\" AFTER INSERT ON .*? WHEN NEW\\.\"((?:[^\"]|\"\")+)\"");
        if (m.Success) return m.Groups[1].Value;
        var trig = SqlQuery("SELECT sql FROM " + schema + "sqlite_master WHERE type = 'trigger' AND tbl_name = @__name COLLATE NOCASE AND name LIKE '__identity_%'", null, ("@__name", table));
        if (trig.Rows.Count > 0 && trig.Rows[0][0] is string ts)
        {
            m = Regex.Match(ts, "WHEN NEW\\.\"((?:[^\"]|\"\")+)\"");
            if (m.Success) return m.Groups[1].Value;
        }
        return null;
    }

    // ---------- BACKUP ----------

    /// <summary>BACKUP DATABASE: a copy of the database file at the path given, recorded in the backup history.</summary>
    private void RunBackup(BackupDatabaseStatement st)
    {
        var name = st.DatabaseName.Identifier?.Value ?? Convert.ToString(Scalar(st.DatabaseName.ValueExpression), CultureInfo.InvariantCulture)!;
        var path = Convert.ToString(Scalar(st.Devices[0].PhysicalDevice), CultureInfo.InvariantCulture)!;
        var started = DateTime.Now;
        SqlQuery("SELECT tsql_file_pages(@__n)", null, ("@__n", name)); // the database must exist
        // SQL Server's default appends a new backup set to an existing media file. This stub
        // deletes the file and writes a single fresh copy.
        if (File.Exists(path)) File.Delete(path);
        using (var source = StandInDatabase.Get(name).Open(attach: false).Conn)
        {
            using var cmd = source.CreateCommand();
            cmd.CommandText = "VACUUM INTO @path";
            cmd.Parameters.AddWithValue("@path", path);
            cmd.ExecuteNonQuery();
        }
        TSqlFunctions.RecordBackup(name, path, started, DateTime.Now);
    }

    // ---------- RESTORE ----------

    /// <summary>
    /// RESTORE DATABASE: the backup file copied back over the database's file (SQLite's online
    /// backup, so the database's open connections see it). The database is replaced whole, so this
    /// session's own uncommitted work on it goes with it.
    /// </summary>
    private void RunRestore(RestoreStatement st)
    {
        if (st.Kind != RestoreStatementKind.Database) throw TSqlTranslator.Unsupported(st, "RESTORE " + st.Kind);
        var name = st.DatabaseName.Identifier?.Value ?? Convert.ToString(Scalar(st.DatabaseName.ValueExpression), CultureInfo.InvariantCulture)!;
        var path = Convert.ToString(Scalar(st.Devices[0].PhysicalDevice), CultureInfo.InvariantCulture)!;
        if (!File.Exists(path))
            throw new StandInSqlException($"Cannot open backup device '{path}'. Operating system error 2(The system cannot find the file specified.).", 3201);
        var target = StandInDatabase.Get(name);
        using var source = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly, Pooling = false }.ToString());
        source.Open();
        // SQL Server refuses to restore a database that this session is using. This stub rolls
        // back the session's open transaction and copies over the live database anyway. WITH
        // options such as REPLACE or NORECOVERY are not read, and only the first device is used.
        if (target == _db)
        {
            if (_session.Tx != null)
            {
                _session.Tx.Rollback();
                _session.Tx.Dispose();
                _session.Tx = null;
            }
            source.BackupDatabase(_session.Conn);
        }
        else
        {
            var other = target.Open(attach: false);
            using (other.Conn) source.BackupDatabase(other.Conn);
        }
        target.SchemaChanged();
    }

    // ---------- EXEC ----------

    private void RunExecute(ExecuteSpecification spec, BatchResult? into)
    {
        var target = into ?? _result;
        switch (spec.ExecutableEntity)
        {
            case ExecutableProcedureReference pr:
                {
                    var name = pr.ProcedureReference?.ProcedureReference?.Name?.BaseIdentifier.Value
                               ?? throw TSqlTranslator.Unsupported(pr, "EXEC of a procedure named by a variable");
                    if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    {
                        var sql = Convert.ToString(Scalar(pr.Parameters[0].ParameterValue), CultureInfo.InvariantCulture) ?? "";
                        var values = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
                        // The first two arguments, the statement and its parameter definitions,
                        // are skipped, so declared types are never applied. OUTPUT arguments are
                        // not copied back into the caller's variables as SQL Server does; their
                        // values go only to the BatchResult's Outputs.
                        foreach (var p in pr.Parameters.Skip(2))
                            values[p.Variable!.Name.TrimStart('@')] = Scalar(p.ParameterValue);
                        var nested = new Runner(_session, target) { _depth = _depth + 1 };
                        nested.RunBatch(sql, values);
                        _rowcount = nested._rowcount;
                        return;
                    }
                    if (name.Equals("xp_fixeddrives", StringComparison.OrdinalIgnoreCase))
                    {
                        // The server's fixed drives and their free megabytes.
                        foreach (var d in DriveInfo.GetDrives().Where(d => d.IsReady && d.DriveType == DriveType.Fixed))
                            target.Results.Add(SqlQuery("SELECT @__d AS drive, @__m AS mb", null, ("@__d", d.Name.Replace(":\\", "")), ("@__m", d.TotalFreeSpace / 1024 / 1024)));
                        return;
                    }
                    if (name.Equals("xp_fileexist", StringComparison.OrdinalIgnoreCase))
                    {
                        var path = Convert.ToString(Scalar(pr.Parameters[0].ParameterValue), CultureInfo.InvariantCulture) ?? "";
                        var parent = Path.GetDirectoryName(path.TrimEnd('/', '\\'));
                        target.Results.Add(SqlQuery("SELECT @__f AS \"File Exists\", @__d AS \"File is a Directory\", @__p AS \"Parent Directory Exists\"", null,
                            ("@__f", File.Exists(path) ? 1 : 0), ("@__d", Directory.Exists(path) ? 1 : 0), ("@__p", parent != null && Directory.Exists(parent) ? 1 : 0)));
                        return;
                    }
                    if (name.Equals("xp_availablemedia", StringComparison.OrdinalIgnoreCase))
                    {
                        // The server's media of the types asked (a mask; 2: fixed disks, all this server has), with their free bytes in two halves.
                        var type = pr.Parameters.Count > 0 ? Convert.ToInt64(Scalar(pr.Parameters[0].ParameterValue), CultureInfo.InvariantCulture) : 2;
                        var drives = DriveInfo.GetDrives().Where(d => (type & 2) != 0 && d.IsReady && d.DriveType == DriveType.Fixed).ToList();
                        target.Results.Add(SqlQuery(drives.Count == 0 ? "SELECT NULL AS name, NULL AS \"low free\", NULL AS \"high free\", NULL AS \"media type\" WHERE 0"
                            : "SELECT column1 AS name, column2 AS \"low free\", column3 AS \"high free\", 2 AS \"media type\" FROM (VALUES " + string.Join(", ", drives.Select((d, i) => $"(@__n{i}, {d.TotalFreeSpace & 0xFFFFFFFF}, {d.TotalFreeSpace >> 32})")) + ")",
                            null, drives.Select((d, i) => ("@__n" + i, (object?)d.Name)).ToArray()));
                        return;
                    }
                    if (name.Equals("xp_dirtree", StringComparison.OrdinalIgnoreCase))
                    {
                        // A folder's subfolders (and, when the third argument is 1, its files) to the depth asked (0: all).
                        var root = Convert.ToString(Scalar(pr.Parameters[0].ParameterValue), CultureInfo.InvariantCulture) ?? "";
                        var depth = pr.Parameters.Count > 1 ? Convert.ToInt32(Scalar(pr.Parameters[1].ParameterValue), CultureInfo.InvariantCulture) : 0;
                        var files = pr.Parameters.Count > 2 && Convert.ToInt32(Scalar(pr.Parameters[2].ParameterValue), CultureInfo.InvariantCulture) != 0;
                        var rows = new List<(string, int, int)>();
                        void Walk(string folder, int level)
                        {
                            foreach (var e in new DirectoryInfo(folder).EnumerateFileSystemInfos().OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase))
                            {
                                var isDir = e is DirectoryInfo;
                                if (!isDir && !files) continue;
                                rows.Add((e.Name, level, isDir ? 0 : 1));
                                if (isDir && (depth == 0 || level < depth)) Walk(e.FullName, level + 1);
                            }
                        }
                        if (Directory.Exists(root)) Walk(root, 1);
                        var columns = files ? "subdirectory, depth, file" : "subdirectory, depth";
                        var values = rows.Count == 0 ? "SELECT NULL AS subdirectory, NULL AS depth, NULL AS file WHERE 0"
                            : "SELECT column1 AS subdirectory, column2 AS depth, column3 AS file FROM (VALUES " + string.Join(", ", rows.Select((r, i) => $"(@__s{i}, {r.Item2}, {r.Item3})")) + ")";
                        target.Results.Add(SqlQuery("SELECT " + columns + " FROM (" + values + ")", null, rows.Select((r, i) => ("@__s" + i, (object?)r.Item1)).ToArray()));
                        return;
                    }
                    if (name.Equals("sp_configure", StringComparison.OrdinalIgnoreCase))
                    {
                        // A server option: its configured value set (RECONFIGURE puts it in use), or, with no value, read.
                        var option = Convert.ToString(Scalar(pr.Parameters[0].ParameterValue), CultureInfo.InvariantCulture) ?? "";
                        if (pr.Parameters.Count > 1)
                            TSqlFunctions.Configure(option, Convert.ToInt64(Scalar(pr.Parameters[1].ParameterValue), CultureInfo.InvariantCulture));
                        else
                        {
                            var (value, inUse) = TSqlFunctions.Configuration(option);
                            // SQL Server also returns minimum and maximum columns. Only three
                            // columns come back here.
                            target.Results.Add(SqlQuery("SELECT @__n AS name, @__v AS config_value, @__r AS run_value", null, ("@__n", option), ("@__v", value), ("@__r", inUse)));
                        }
                        return;
                    }
                    if (name.Equals("sp_addextendedproperty", StringComparison.OrdinalIgnoreCase) || name.Equals("sp_updateextendedproperty", StringComparison.OrdinalIgnoreCase))
                    {
                        // A property of the database itself (the level arguments, given as NULL, name no object).
                        var propertyName = Convert.ToString(Scalar(pr.Parameters[0].ParameterValue), CultureInfo.InvariantCulture);
                        var propertyValue = pr.Parameters.Count > 1 ? Scalar(pr.Parameters[1].ParameterValue) : null;
                        var adding = name.Equals("sp_addextendedproperty", StringComparison.OrdinalIgnoreCase);
                        var exists = SqlQuery("SELECT COUNT(*) FROM __extended_properties WHERE name = @__p", null, ("@__p", propertyName)).Rows[0][0] is long n && n > 0;
                        if (adding && exists) throw new StandInSqlException($"Property cannot be added. Property '{propertyName}' already exists for 'object specified'.", 15233);
                        if (!adding && !exists) throw new StandInSqlException($"Property cannot be updated or deleted. Property '{propertyName}' does not exist for 'object specified'.", 15217);
                        SqlQuery(adding ? "INSERT INTO __extended_properties (name, value) VALUES (@__p, @__v)" : "UPDATE __extended_properties SET value = @__v WHERE name = @__p", null, ("@__p", propertyName), ("@__v", propertyValue));
                        return;
                    }
                    var routine = FindProcedure(name);
                    var named = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
                    var positional = new List<object?>();
                    var outputs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); // proc parameter -> caller variable
                    var procParams = routine.Procedure!.Parameters;
                    for (var i = 0; i < pr.Parameters.Count; i++)
                    {
                        var p = pr.Parameters[i];
                        var value = p.ParameterValue is DefaultLiteral ? DefaultMarker : p.ParameterValue is ColumnReferenceExpression c && c.ColumnType == ColumnType.Regular && c.MultiPartIdentifier.Count == 1
                            ? c.MultiPartIdentifier.Identifiers[0].Value // a bare word passes as text
                            : p.ParameterValue is VariableReference vr && _frame.Tables.ContainsKey(vr.Name) ? new TableVariableArgument(_frame.Tables[vr.Name])
                            : Scalar(p.ParameterValue);
                        var paramName = p.Variable?.Name ?? (i < procParams.Count ? procParams[i].VariableName.Value : "@" + i);
                        if (p.Variable != null) named[paramName] = value;
                        else positional.Add(value);
                        if (p.IsOutput && p.ParameterValue is VariableReference ov) outputs[paramName] = ov.Name;
                    }
                    var (ret, outs) = CallProcedure(routine, named, positional, outputs.Keys.ToList(), target);
                    foreach (var o in outputs)
                        if (outs.TryGetValue(o.Key, out var v)) Assign(o.Value, AssignmentKind.Equals, v);
                    if (spec.Variable != null) Assign(spec.Variable.Name, AssignmentKind.Equals, ret ?? 0);
                    return;
                }
            case ExecutableStringList list:
                {
                    var sql = string.Concat(list.Strings.Select(s => Convert.ToString(Scalar(s), CultureInfo.InvariantCulture)));
                    var nested = new Runner(_session, target) { _depth = _depth + 1 };
                    nested.RunBatch(sql, new Dictionary<string, object?>());
                    _rowcount = nested._rowcount;
                    return;
                }
            default:
                throw TSqlTranslator.Unsupported(spec.ExecutableEntity);
        }
    }

    private static readonly object DefaultMarker = new();

    private sealed class VariableFinder : TSqlFragmentVisitor
    {
        public readonly HashSet<string> Names = new(StringComparer.OrdinalIgnoreCase);
        public override void Visit(VariableReference node) => Names.Add(node.Name);
    }

    private sealed record TableVariableArgument(string Physical);

    private (object? Return, Dictionary<string, object?> Outputs) CallProcedure(Routine routine, Dictionary<string, object?> named, List<object?> positional, List<string> outputs, BatchResult? into = null)
    {
        var proc = routine.Procedure!;
        var runner = new Runner(_session, into ?? _result) { _depth = _depth + 1 };
        var frame = runner._frame;
        for (var i = 0; i < proc.Parameters.Count; i++)
        {
            var p = proc.Parameters[i];
            var key = p.VariableName.Value.ToLowerInvariant();
            object? value;
            var has = named.TryGetValue(p.VariableName.Value, out value) || (i < positional.Count && (value = positional[i]) != null) || i < positional.Count;
            if (!has || value == DefaultMarker)
            {
                if (p.Value == null && p.Modifier != ParameterModifier.Output && p.Modifier != ParameterModifier.ReadOnly)
                    throw new StandInSqlException($"Procedure or function '{routine.Name}' expects parameter '{p.VariableName.Value}', which was not supplied.", 201);
                value = p.Value != null ? runner.Scalar(p.Value) : null;
            }
            if (p.Modifier == ParameterModifier.ReadOnly || p.DataType is UserDataTypeReference { Name.BaseIdentifier.Value: var tn } && !IsScalarType(tn))
            {
                frame.Tables[key] = runner.TableFromArgument(value);
                continue;
            }
            var type = TSqlTranslator.TypeName(p.DataType);
            frame.Vars[key] = new Variable { Type = type, Value = Coerce(value, type) };
        }
        try
        {
            foreach (var st in proc.StatementList?.Statements ?? Array.Empty<TSqlStatement>())
                if (runner.Run(st) == Flow.Return) break;
        }
        finally { runner.DropFrameTables(frame, keepTemp: false); }
        _rowcount = runner._rowcount;
        var outs = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
        foreach (var o in outputs)
            if (frame.Vars.TryGetValue(o, out var v)) outs[o] = v.Value;
        foreach (var p in proc.Parameters.Where(p => p.Modifier == ParameterModifier.Output))
            if (frame.Vars.TryGetValue(p.VariableName.Value, out var v)) outs[p.VariableName.Value] = v.Value;
        return (frame.ReturnValue ?? 0, outs);
    }

    private static bool IsScalarType(string name) => name.ToUpperInvariant() is "SYSNAME";

    // A table-valued parameter: the DataTable the program passes, or a table variable, as a temp table.
    private string TableFromArgument(object? value)
    {
        if (value is TableVariableArgument tv) return tv.Physical;
        var physical = "__tv" + Interlocked.Increment(ref _tableCounter) + "_arg";
        if (value is DataTable dt)
        {
            var cols = dt.Columns.Cast<DataColumn>().ToList();
            SqlNonQuery("CREATE TEMP TABLE " + TSqlTranslator.Quote(physical) + " (" +
                        string.Join(", ", cols.Select(c => TSqlTranslator.Quote(c.ColumnName) + " " + SqlType(c.DataType))) + ")");
            foreach (DataRow row in dt.Rows)
            {
                for (var i = 0; i < cols.Count; i++) _frame.Vars["@__p" + i] = new Variable { Value = row[i] is DBNull ? null : row[i] };
                SqlNonQuery("INSERT INTO " + TSqlTranslator.Quote(physical) + " VALUES (" + string.Join(", ", cols.Select((_, i) => "@__p" + i)) + ")");
            }
        }
        else SqlNonQuery("CREATE TEMP TABLE " + TSqlTranslator.Quote(physical) + " (value)");
        _frame.Temp.Add(physical);
        return physical;
    }

    private static string SqlType(Type t) =>
        t == typeof(string) ? "NVARCHAR COLLATE TSQL" : t == typeof(bool) ? "BIT" : t == typeof(DateTime) ? "DATETIME" : t == typeof(decimal) ? "DECIMAL" :
        t == typeof(double) || t == typeof(float) ? "FLOAT" : t == typeof(long) ? "BIGINT" : t == typeof(Guid) ? "UNIQUEIDENTIFIER" : "INT";

    // ---------- functions ----------

    public object? CallFunction(Routine routine, object?[] args)
    {
        var fn = routine.Function!;
        _depth = 1;
        for (var i = 0; i < fn.Parameters.Count; i++)
        {
            var p = fn.Parameters[i];
            var type = TSqlTranslator.TypeName(p.DataType);
            var value = i < args.Length ? (args[i] is DBNull ? null : args[i]) : p.Value != null ? Scalar(p.Value) : null;
            _frame.Vars[p.VariableName.Value.ToLowerInvariant()] = new Variable { Type = type, Value = Coerce(value, type) };
        }
        try
        {
            foreach (var st in fn.StatementList?.Statements ?? Array.Empty<TSqlStatement>())
                if (Run(st) == Flow.Return) break;
        }
        finally { DropFrameTables(_frame, keepTemp: false); }
        if (fn.ReturnType is ScalarFunctionReturnType sr) return Coerce(_frame.ReturnValue, TSqlTranslator.TypeName(sr.DataType));
        return _frame.ReturnValue;
    }

    // A function that fills a table (RETURNS @t TABLE): run it, and hand on the temp table it filled.
    private string FillTableFunction(Routine routine, object?[] args)
    {
        var fn = routine.Function!;
        var ret = (TableValuedFunctionReturnType)fn.ReturnType;
        var runner = new Runner(_session, new BatchResult()) { _depth = _depth + 1 };
        var name = ret.DeclareTableVariableBody.VariableName.Value.ToLowerInvariant();
        var physical = "__tv" + Interlocked.Increment(ref _tableCounter) + "_" + name.TrimStart('@');
        runner.SqlNonQuery(Translator().CreateTable(TSqlTranslator.Quote(physical), ret.DeclareTableVariableBody.Definition, true, out _));
        runner._frame.Tables[name] = physical;
        for (var i = 0; i < fn.Parameters.Count; i++)
        {
            var p = fn.Parameters[i];
            var type = TSqlTranslator.TypeName(p.DataType);
            runner._frame.Vars[p.VariableName.Value.ToLowerInvariant()] = new Variable { Type = type, Value = Coerce(i < args.Length ? args[i] : null, type) };
        }
        try
        {
            foreach (var st in fn.StatementList.Statements)
                if (runner.Run(st) == Flow.Return) break;
        }
        finally
        {
            runner._frame.Tables.Remove(name);
            runner.DropFrameTables(runner._frame, keepTemp: false);
        }
        _frame.Temp.Add(physical);
        return physical;
    }

    // ---------- values ----------

    private object? Scalar(ScalarExpression e)
    {
        if (e is IntegerLiteral i) return long.Parse(i.Value, CultureInfo.InvariantCulture);
        if (e is StringLiteral s) return s.Value;
        if (e is NullLiteral) return null;
        if (e is VariableReference v && _frame.Vars.TryGetValue(v.Name, out var var)) return var.Value;
        var translator = Translator();
        var sql = Cached(e, () => "SELECT " + translator.Expr(e), translator);
        var t = SqlQuery(sql, translator);
        return t.Rows.Count == 0 || t.Rows[0][0] is DBNull ? null : t.Rows[0][0];
    }

    private bool Truth(BooleanExpression b)
    {
        var translator = Translator();
        var sql = Cached(b, () => "SELECT CASE WHEN " + translator.Bool(b) + " THEN 1 ELSE 0 END", translator);
        var t = SqlQuery(sql, translator);
        return Convert.ToInt64(t.Rows[0][0], CultureInfo.InvariantCulture) == 1;
    }

    private void Assign(string name, AssignmentKind kind, object? value)
    {
        if (!_frame.Vars.TryGetValue(name, out var v))
            throw new StandInSqlException($"Must declare the scalar variable \"{name}\".", 137);
        if (kind != AssignmentKind.Equals)
        {
            var op = kind switch
            {
                AssignmentKind.AddEquals => "tsql_add(@__a, @__b)",
                AssignmentKind.SubtractEquals => "tsql_sub(@__a, @__b)",
                AssignmentKind.MultiplyEquals => "(@__a * @__b)",
                AssignmentKind.DivideEquals => "tsql_div(@__a, @__b)",
                _ => "(@__a % @__b)"
            };
            var t = SqlQuery("SELECT " + op, null, ("@__a", v.Value), ("@__b", value));
            value = t.Rows[0][0] is DBNull ? null : t.Rows[0][0];
        }
        v.Value = Coerce(value, v.Type);
    }

    private static object? Coerce(object? value, string type) =>
        value == null || type.Length == 0 ? value : TSqlFunctions.Cast(value, type, null, false);

    // ---------- SQLite ----------

    private string Resolve(string sql)
    {
        if (!sql.Contains("{{")) return sql;
        return TablePlaceholder.Replace(sql, m =>
        {
            if (m.Groups[1].Value == "tv")
            {
                var name = m.Groups[2].Value;
                return _frame.Tables.TryGetValue(name, out var physical) ? TSqlTranslator.Quote(physical)
                    : throw new StandInSqlException($"Must declare the table variable \"{name}\".", 1087);
            }
            var (routine, args) = _tableFunctions[int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)];
            var values = args.Count == 0 ? Array.Empty<object?>() :
                SqlQuery("SELECT " + string.Join(", ", args), null).Rows[0].Select(x => x is DBNull ? null : x).ToArray();
            return TSqlTranslator.Quote(FillTableFunction(routine, values));
        });
    }

    private SqliteCommand Command(string sql, (string, object?)[] extra)
    {
        var cmd = _session.Conn.CreateCommand();
        cmd.Transaction = _session.Tx;
        cmd.CommandText = sql;
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (n, v) in extra)
        {
            cmd.Parameters.AddWithValue(n, TSqlFunctions.ToSqlite(v));
            seen.Add(n);
        }
        foreach (Match m in ParamRef.Matches(sql))
        {
            var name = m.Value;
            if (!seen.Add(name)) continue;
            object? value;
            switch (name.ToLowerInvariant())
            {
                case "@__rowcount": value = _rowcount; break;
                case "@__identity": value = _session.LastIdentity == 0 ? null : _session.LastIdentity; break;
                // In SQL Server, @@TRANCOUNT counts nested BEGIN TRAN statements. Here it is 1
                // whenever the session has a transaction, whatever the nesting.
                case "@__trancount": value = _session.Tx != null ? 1 : 0; break;
                default:
                    if (!_frame.Vars.TryGetValue(name, out var v))
                    {
                        if (IsInsideLiteral(sql, m.Index)) continue;
                        throw new StandInSqlException($"Must declare the scalar variable \"{name}\".", 137);
                    }
                    value = v.Value;
                    break;
            }
            cmd.Parameters.AddWithValue(name.ToLowerInvariant(), TSqlFunctions.ToSqlite(value));
        }
        return cmd;
    }

    private static bool IsInsideLiteral(string sql, int index)
    {
        var quotes = 0;
        for (var i = 0; i < index; i++) if (sql[i] == '\'') quotes++;
        return quotes % 2 == 1;
    }

    private void SqlNonQuery(string sql, TSqlTranslator? translator = null)
    {
        sql = Resolve(sql);
        using var cmd = Command(sql, Array.Empty<(string, object?)>());
        cmd.ExecuteNonQuery();
    }

    private long Changes()
    {
        using var cmd = _session.Conn.CreateCommand();
        cmd.Transaction = _session.Tx;
        cmd.CommandText = "SELECT changes()";
        return (long)cmd.ExecuteScalar()!;
    }

    private ResultTable SqlQuery(string sql, TSqlTranslator? translator, params (string, object?)[] extra)
    {
        sql = Resolve(sql);
        using var cmd = Command(sql, extra);
        using var r = cmd.ExecuteReader();
        return TSqlFunctions.ReadTable(r);
    }

    private void DropFrameTables(Frame frame, bool keepTemp)
    {
        var names = frame.Tables.Values.Where(n => n.StartsWith("__tv")).Concat(keepTemp ? Array.Empty<string>() : frame.Temp).ToList();
        if (keepTemp) names.AddRange(frame.Temp.Where(n => n.StartsWith("__tv")));
        foreach (var n in names.Distinct())
        {
            using var cmd = _session.Conn.CreateCommand();
            cmd.Transaction = _session.Tx;
            cmd.CommandText = "DROP TABLE IF EXISTS temp." + TSqlTranslator.Quote(n);
            cmd.ExecuteNonQuery();
        }
        if (names.Count > 0) _db.SchemaChanged();
    }
}
