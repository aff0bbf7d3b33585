// Stand-in, not the program's own code: part of the SQL Server stand-in (see SqlServerStandIn.cs).
// Turns one T-SQL statement, parsed by ScriptDom, into SQLite text. Variables stay as @name
// parameters (lower case); table variables become {{tv:@name}} placeholders that the runner fills
// with the frame's temp table. What it can't translate throws, naming the construct.
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using ColumnType = Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType;

namespace Stubs.SqlServer;

internal sealed class TSqlTranslator
{
    private readonly Session _session;
    private readonly StandInDatabase _db;
    private readonly Dictionary<string, string> _substitutions; // inline function parameters
    private readonly List<Dictionary<string, QuerySpecification>> _applyScopes = new();
    private readonly List<List<TableReference>> _fromScopes = new();
    public readonly List<(Routine Routine, List<string> Args)> TableFunctions = new();

    public TSqlTranslator(Session session, Dictionary<string, string>? substitutions = null)
    {
        _session = session;
        _db = session.Db;
        _substitutions = substitutions ?? new(StringComparer.OrdinalIgnoreCase);
    }

    public static NotSupportedException Unsupported(TSqlFragment f, string? what = null) =>
        new($"SQL Server stand-in: {what ?? f.GetType().Name} is not supported: {Text(f)}");

    public static string Text(TSqlFragment f)
    {
        if (f.ScriptTokenStream == null || f.FirstTokenIndex < 0) return f.GetType().Name;
        var sb = new StringBuilder();
        for (var i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(f.ScriptTokenStream[i].Text);
        var s = sb.ToString();
        return s.Length > 300 ? s[..300] + "..." : s;
    }

    public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    public static string Var(string name) => "@" + name.TrimStart('@').ToLowerInvariant();

    // ---------- names ----------

    public string TableName(SchemaObjectName name)
    {
        var baseName = name.BaseIdentifier.Value;
        var dbName = name.DatabaseIdentifier?.Value;
        if (baseName.StartsWith('#')) return Quote(baseName);
        if (dbName != null && !dbName.Equals("tempdb", StringComparison.OrdinalIgnoreCase) && !_db.IsSelf(dbName))
            return Quote(_db.AttachName(dbName)) + "." + Quote(baseName);
        return Quote(baseName);
    }

    /// <summary>
    /// The server's own tables a job reads: this session (sysprocesses), the backup history (backupset,
    /// backupmediafamily), the databases of the data
    /// folder (sysdatabases, sys.databases) and a database's file (sysfiles, its size in 8 KB pages).
    /// </summary>
    private string? ServerTable(SchemaObjectName name)
    {
        switch (name.BaseIdentifier.Value.ToLowerInvariant())
        {
            case "syscolumns":
                // id is the table's OBJECT_ID, name the column's name.
                return "SELECT m.rowid AS id, p.name AS name FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table'";
            case "sysprocesses":
                // sysprocesses gives one fixed row for this session (spid 1, dbid 0 and the host
                // name). SQL Server lists a row for every session, with many more columns.
                return "SELECT 1 AS spid, 0 AS dbid, tsql_host_name() AS hostname";
            case "sysdatabases":
            case "databases" when name.SchemaIdentifier?.Value.Equals("sys", StringComparison.OrdinalIgnoreCase) == true:
                // Made by the stand-in's own login, sa (sid 0x01); not trustworthy, as a new database is.
                return "SELECT json_extract(value, '$[0]') AS name, json_extract(value, '$[1]') AS filename, X'01' AS owner_sid, 0 AS is_trustworthy_on FROM json_each(tsql_database_files())";
            case "assembly_modules" when name.SchemaIdentifier?.Value.Equals("sys", StringComparison.OrdinalIgnoreCase) == true:
                // The CLR modules of a database: the stand-in runs no CLR (CREATE ASSEMBLY), so there are none.
                return "SELECT NULL AS object_id, NULL AS assembly_class, NULL AS assembly_method WHERE 0";
            case "configurations" when name.SchemaIdentifier?.Value.Equals("sys", StringComparison.OrdinalIgnoreCase) == true:
                return "SELECT json_extract(value, '$[0]') AS name, json_extract(value, '$[1]') AS value, json_extract(value, '$[2]') AS value_in_use FROM json_each(tsql_server_configurations())";
            case "backupset":
                return "SELECT json_extract(value, '$.media_set_id') AS media_set_id, json_extract(value, '$.database_name') AS database_name, json_extract(value, '$.backup_start_date') AS backup_start_date, json_extract(value, '$.backup_finish_date') AS backup_finish_date FROM json_each(tsql_backup_history())";
            case "backupmediafamily":
                return "SELECT json_extract(value, '$.media_set_id') AS media_set_id, json_extract(value, '$.physical_device_name') AS physical_device_name FROM json_each(tsql_backup_history())";
            case "sysfiles":
                {
                    var catalog = "'" + (name.DatabaseIdentifier?.Value ?? _db.Catalog).Replace("'", "''") + "'";
                    // sysfiles gives one row with fileid 1 for any database. SQL Server's sysfiles
                    // also lists the log file, and it has more columns than fileid, size and name.
                    return "SELECT 1 AS fileid, tsql_file_pages(" + catalog + ") AS size, " + catalog + " AS name";
                }
            default:
                return null;
        }
    }

    // ---------- statements ----------

    public string Select(SelectStatement s)
    {
        var sb = new StringBuilder();
        Ctes(s.WithCtesAndXmlNamespaces, sb);
        sb.Append(Query(s.QueryExpression));
        return sb.ToString();
    }

    public void Ctes(WithCtesAndXmlNamespaces? with, StringBuilder sb)
    {
        if (with == null || with.CommonTableExpressions.Count == 0) return;
        sb.Append("WITH RECURSIVE ");
        sb.Append(string.Join(", ", with.CommonTableExpressions.Select(c =>
            Quote(c.ExpressionName.Value) +
            (c.Columns.Count > 0 ? "(" + string.Join(", ", c.Columns.Select(x => Quote(x.Value))) + ")" : "") +
            " AS (" + Query(c.QueryExpression) + ")")));
        sb.Append(' ');
    }

    public string Query(QueryExpression q)
    {
        switch (q)
        {
            case QuerySpecification spec:
                return Spec(spec);
            case QueryParenthesisExpression p:
                if (p.OrderByClause != null || p.OffsetClause != null)
                    return "SELECT * FROM (" + Query(p.QueryExpression) + ")" + OrderBy(p.OrderByClause) + Offset(p.OffsetClause, null);
                return Query(p.QueryExpression);
            case BinaryQueryExpression b:
                {
                    var op = b.BinaryQueryExpressionType switch
                    {
                        BinaryQueryExpressionType.Union => b.All ? " UNION ALL " : " UNION ",
                        BinaryQueryExpressionType.Except => " EXCEPT ",
                        _ => " INTERSECT "
                    };
                    var text = Operand(b.FirstQueryExpression) + op + Operand(b.SecondQueryExpression);
                    if (b.ForClause != null) throw Unsupported(b.ForClause, "FOR on a UNION");
                    return text + OrderBy(b.OrderByClause) + Offset(b.OffsetClause, null);
                }
            default:
                throw Unsupported(q);
        }
    }

    private string Operand(QueryExpression q)
    {
        // A member of a UNION with its own ORDER BY or TOP must stand as a subquery in SQLite.
        var inner = q is QueryParenthesisExpression p ? p.QueryExpression : q;
        if (inner is QuerySpecification s && (s.OrderByClause != null || s.TopRowFilter != null || s.OffsetClause != null))
            return "SELECT * FROM (" + Query(inner) + ")";
        if (inner is BinaryQueryExpression) return "SELECT * FROM (" + Query(inner) + ")";
        return Query(inner);
    }

    private string Spec(QuerySpecification s)
    {
        if (s.ForClause is XmlForClause xml) return ForXmlPath(s, xml);
        if (s.ForClause != null) throw Unsupported(s.ForClause, "FOR clause");

        var applies = new Dictionary<string, QuerySpecification>(StringComparer.OrdinalIgnoreCase);
        var sources = new List<TableReference>();
        _applyScopes.Add(applies);
        _fromScopes.Add(sources);
        try
        {
            var extraWhere = new List<string>();
            string? from = null;
            if (s.FromClause != null)
                from = string.Join(", ", s.FromClause.TableReferences.Select(t => TableRef(t, applies, sources, extraWhere)));
            var sb = new StringBuilder("SELECT ");
            if (s.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", s.SelectElements.Select(e => SelectElement(e, applies))));
            if (from != null) sb.Append(" FROM ").Append(from);
            var where = new List<string>();
            if (s.WhereClause != null) where.Add("(" + Bool(s.WhereClause.SearchCondition) + ")");
            where.AddRange(extraWhere);
            if (where.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", where));
            // Only plain expressions are grouped here: ROLLUP, CUBE and GROUPING SETS throw,
            // although SQL Server accepts them.
            if (s.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw Unsupported(g, "GROUP BY form"))));
            if (s.HavingClause != null) sb.Append(" HAVING ").Append(Bool(s.HavingClause.SearchCondition));
            sb.Append(OrderBy(s.OrderByClause));
            sb.Append(Offset(s.OffsetClause, s.TopRowFilter));
            return sb.ToString();
        }
        finally
        {
            _applyScopes.RemoveAt(_applyScopes.Count - 1);
            _fromScopes.RemoveAt(_fromScopes.Count - 1);
        }
    }

    // FOR XML PATH('') over one unnamed column: the rows' text run together.
    private string ForXmlPath(QuerySpecification s, XmlForClause xml)
    {
        var path = xml.Options.FirstOrDefault(o => o.OptionKind == XmlForClauseOptions.Path);
        if (path == null || (path.Value != null && path.Value.Value != "") || s.SelectElements.Count != 1 ||
            s.SelectElements[0] is not SelectScalarExpression only || xml.Options.Any(o => o.OptionKind != XmlForClauseOptions.Path && o.OptionKind != XmlForClauseOptions.Type))
            throw Unsupported(xml, "FOR XML other than PATH('') over one column");
        var copy = new QuerySpecification
        {
            UniqueRowFilter = s.UniqueRowFilter, FromClause = s.FromClause, WhereClause = s.WhereClause,
            GroupByClause = s.GroupByClause, HavingClause = s.HavingClause, OrderByClause = s.OrderByClause, TopRowFilter = s.TopRowFilter
        };
        copy.SelectElements.Add(new SelectScalarExpression { Expression = only.Expression, ColumnName = new IdentifierOrValueExpression { Identifier = new Identifier { Value = "__x" } } });
        return "SELECT group_concat(\"__x\", '') FROM (" + Spec(copy) + ")";
    }

    private string OrderBy(OrderByClause? o) => o == null ? "" :
        " ORDER BY " + string.Join(", ", o.OrderByElements.Select(e => Expr(e.Expression) + (e.SortOrder == SortOrder.Descending ? " DESC" : "")));

    private string Offset(OffsetClause? off, TopRowFilter? top)
    {
        if (top != null)
        {
            // TOP PERCENT and TOP WITH TIES throw here, although SQL Server runs both.
            if (top.Percent || top.WithTies) throw Unsupported(top, "TOP PERCENT / WITH TIES");
            return " LIMIT " + Expr(top.Expression);
        }
        if (off != null)
            return " LIMIT " + (off.FetchExpression != null ? Expr(off.FetchExpression) : "-1") + " OFFSET " + Expr(off.OffsetExpression);
        return "";
    }

    private string SelectElement(SelectElement e, Dictionary<string, QuerySpecification> applies)
    {
        switch (e)
        {
            case SelectScalarExpression se:
                {
                    var text = Expr(se.Expression);
                    var alias = se.ColumnName?.Value ?? se.ColumnName?.Identifier?.Value;
                    if (alias == null && se.Expression is ColumnReferenceExpression cr && cr.ColumnType == ColumnType.Regular)
                        alias = cr.MultiPartIdentifier.Identifiers[^1].Value;
                    return alias == null ? text : text + " AS " + Quote(alias);
                }
            case SelectStarExpression star:
                if (star.Qualifier != null)
                {
                    var q = star.Qualifier.Identifiers[^1].Value;
                    if (applies.TryGetValue(q, out var ap)) return string.Join(", ", ApplyColumns(ap).Select(c => ApplyColumn(ap, c) + " AS " + Quote(c)));
                    return Quote(q) + ".*";
                }
                return applies.Count == 0 ? "*" :
                    string.Join(", ", new[] { "*" }.Concat(applies.Values.SelectMany(ap => ApplyColumns(ap).Select(c => ApplyColumn(ap, c) + " AS " + Quote(c)))));
            case SelectSetVariable sv:
                throw Unsupported(sv, "assignment in a nested SELECT");
            default:
                throw Unsupported(e);
        }
    }

    // ---------- FROM ----------

    private string TableRef(TableReference t, Dictionary<string, QuerySpecification> applies, List<TableReference> sources, List<string> extraWhere)
    {
        switch (t)
        {
            case NamedTableReference n when ServerTable(n.SchemaObject) is { } server:
                sources.Add(n);
                return "(" + server + ") AS " + Quote(n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value);
            case NamedTableReference n:
                sources.Add(n);
                return TableName(n.SchemaObject) + (n.Alias != null ? " AS " + Quote(n.Alias.Value) : "");
            case VariableTableReference v:
                sources.Add(v);
                return "{{tv:" + v.Variable.Name.ToLowerInvariant() + "}}" + " AS " + Quote(v.Alias?.Value ?? v.Variable.Name.TrimStart('@'));
            case QueryDerivedTable d:
                sources.Add(d);
                if (d.Columns.Count > 0)
                    return "(SELECT * FROM (" + Query(d.QueryExpression) + ")) AS " + Quote(d.Alias.Value) + DerivedColumns(d);
                return "(" + Query(d.QueryExpression) + ") AS " + Quote(d.Alias.Value);
            case InlineDerivedTable inl:
                {
                    sources.Add(inl);
                    var rows = string.Join(", ", inl.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expr)) + ")"));
                    var cols = string.Join(", ", inl.Columns.Select((c, i) => "column" + (i + 1) + " AS " + Quote(c.Value)));
                    return "(SELECT " + cols + " FROM (VALUES " + rows + ")) AS " + Quote(inl.Alias.Value);
                }
            case QualifiedJoin j:
                {
                    var kind = j.QualifiedJoinType switch
                    {
                        QualifiedJoinType.Inner => " JOIN ",
                        QualifiedJoinType.LeftOuter => " LEFT JOIN ",
                        QualifiedJoinType.RightOuter => " RIGHT JOIN ",
                        _ => " FULL JOIN "
                    };
                    var left = TableRef(j.FirstTableReference, applies, sources, extraWhere);
                    var right = TableRef(j.SecondTableReference, applies, sources, extraWhere);
                    return left + kind + right + " ON " + Bool(j.SearchCondition);
                }
            case UnqualifiedJoin u when u.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                return TableRef(u.FirstTableReference, applies, sources, extraWhere) + " CROSS JOIN " + TableRef(u.SecondTableReference, applies, sources, extraWhere);
            case UnqualifiedJoin u:
                {
                    var left = TableRef(u.FirstTableReference, applies, sources, extraWhere);
                    if (u.SecondTableReference is QueryDerivedTable ad && ad.QueryExpression is QuerySpecification aspec && YieldsOneRow(aspec))
                    {
                        applies[ad.Alias.Value] = aspec;
                        if (u.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply && !IsAggregate(aspec))
                            extraWhere.Add("EXISTS (" + ApplyQuery(aspec, "1") + ")");
                        return left;
                    }
                    if (u.SecondTableReference is QueryDerivedTable gd && gd.QueryExpression is QuerySpecification gspec && gspec.GroupByClause != null && gspec.TopRowFilter == null)
                    {
                        // A grouped apply is read as its one group; at run time a row whose apply has several groups is refused.
                        applies[gd.Alias.Value] = gspec;
                        extraWhere.Add("tsql_apply_groups((SELECT COUNT(*) FROM (" + ApplyQuery(gspec, "1", limit: false) + "))) = 1");
                        if (u.UnqualifiedJoinType == UnqualifiedJoinType.CrossApply)
                            extraWhere.Add("EXISTS (" + ApplyQuery(gspec, "1") + ")");
                        return left;
                    }
                    if (u.SecondTableReference is QueryDerivedTable ud && !ReadsOuterRow(ud.QueryExpression))
                    {
                        // An apply that reads nothing of the row is a join.
                        var right = TableRef(u.SecondTableReference, applies, sources, extraWhere);
                        return left + (u.UnqualifiedJoinType == UnqualifiedJoinType.OuterApply ? " LEFT JOIN " + right + " ON 1=1" : " CROSS JOIN " + right);
                    }
                    if (u.SecondTableReference is QueryDerivedTable cd && cd.QueryExpression is QuerySpecification cspec && Correlated(cspec) is { } corr)
                    {
                        // An apply tied to the row by equalities alone (inner = outer in its WHERE), as SQL Server runs it:
                        // a join on the derived table, each tie's inner side a column of it and its outer side lifted into ON.
                        sources.Add(cd);
                        var on = string.Join(" AND ", corr.Ties.Select((t, i) => Quote(cd.Alias.Value) + "." + Quote("__tie" + i) + " = " + Expr(t.Outer)));
                        return left + (u.UnqualifiedJoinType == UnqualifiedJoinType.OuterApply ? " LEFT JOIN " : " JOIN ") + "(" + Spec(corr.Inner) + ") AS " + Quote(cd.Alias.Value) + " ON " + on;
                    }
                    if (u.SecondTableReference is SchemaObjectFunctionTableReference || u.SecondTableReference is GlobalFunctionTableReference)
                    {
                        // A function applied to each row: the same as a join when its arguments don't read the row.
                        var right = TableRef(u.SecondTableReference, applies, sources, extraWhere);
                        return left + (u.UnqualifiedJoinType == UnqualifiedJoinType.OuterApply ? " LEFT JOIN " + right + " ON 1=1" : " CROSS JOIN " + right);
                    }
                    throw Unsupported(u, "APPLY that yields several rows");
                }
            case JoinParenthesisTableReference jp:
                return "(" + TableRef(jp.Join, applies, sources, extraWhere) + ")";
            case SchemaObjectFunctionTableReference f:
                sources.Add(f);
                return FunctionTable(f.SchemaObject, f.Parameters, f.Alias?.Value);
            case GlobalFunctionTableReference g when g.Name.Value.Equals("STRING_SPLIT", StringComparison.OrdinalIgnoreCase):
                sources.Add(g);
                return "(SELECT value AS \"value\" FROM json_each(tsql_split_json(" + Expr(g.Parameters[0]) + ", " + Expr(g.Parameters[1]) + "))) AS " + Quote(g.Alias?.Value ?? "STRING_SPLIT");
            default:
                throw Unsupported(t);
        }
    }

    /// <summary>
    /// A column list on a derived table, as in AS d(a, b), always throws here, although SQL Server
    /// accepts it.
    /// </summary>
    private string DerivedColumns(QueryDerivedTable d) => throw Unsupported(d, "derived table column list");

    private string FunctionTable(SchemaObjectName name, IList<ScalarExpression> args, string? alias)
    {
        if (name.BaseIdentifier.Value.Equals("fn_listextendedproperty", StringComparison.OrdinalIgnoreCase))
            // The database's own properties (the level arguments name no object): those of the name given, or all for NULL.
            return "(SELECT 'DATABASE' AS objtype, NULL AS objname, name, value FROM __extended_properties WHERE " + Expr(args[0]) + " IS NULL OR name = " + Expr(args[0]) + ") AS " + Quote(alias ?? name.BaseIdentifier.Value);
        var routine = _db.GetRoutine(name.BaseIdentifier.Value) ?? throw new NotSupportedException("SQL Server stand-in: no table function " + name.BaseIdentifier.Value);
        var fn = routine.Function ?? throw new NotSupportedException("SQL Server stand-in: " + name.BaseIdentifier.Value + " is not a function");
        var a = alias != null ? " AS " + Quote(alias) : " AS " + Quote(name.BaseIdentifier.Value);
        if (fn.ReturnType is SelectFunctionReturnType sel)
        {
            var subs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < fn.Parameters.Count; i++)
                subs[fn.Parameters[i].VariableName.Value.ToLowerInvariant()] = i < args.Count && args[i] is not DefaultLiteral ? "(" + Expr(args[i]) + ")" :
                    fn.Parameters[i].Value != null ? "(" + Expr(fn.Parameters[i].Value) + ")" : "NULL";
            var inner = new TSqlTranslator(_session, subs);
            return "(" + inner.Select(sel.SelectStatement) + ")" + a;
        }
        // A function that fills a table: the runner fills it before the statement runs.
        TableFunctions.Add((routine, args.Select(Expr).ToList()));
        return "{{tf:" + (TableFunctions.Count - 1) + "}}" + a;
    }

    private static bool IsAggregate(QuerySpecification s) =>
        s.GroupByClause == null && s.SelectElements.Count > 0 && s.SelectElements.All(e => e is SelectScalarExpression se && ContainsAggregate(se.Expression));

    /// <summary>Whether a query names a column it doesn't hold itself: one of another table's, or one none of its tables has.</summary>
    private bool ReadsOuterRow(QueryExpression q) => OuterColumns(q, q).Any(outer => outer);

    /// <summary>For each column that a part of query q names: whether it is the outer row's rather than q's own.</summary>
    private IEnumerable<bool> OuterColumns(QueryExpression q, TSqlFragment part)
    {
        var v = new InnerNames();
        q.Accept(v);
        var columns = v.Tables.SelectMany(t => _db.Columns(_session, t.SchemaObject.BaseIdentifier.Value, t.SchemaObject.DatabaseIdentifier?.Value))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var read = new InnerNames();
        part.Accept(read);
        return read.Columns.Where(c => c.MultiPartIdentifier != null).Select(c => c.MultiPartIdentifier.Identifiers.Count >= 2
            ? !v.Names.Contains(c.MultiPartIdentifier.Identifiers[^2].Value) : !columns.Contains(c.MultiPartIdentifier.Identifiers[0].Value));
    }

    /// <summary>
    /// An apply's query whose WHERE ties it to the outer row by equalities (inner = outer) alone, and reads the row
    /// nowhere else: the query without those ties, giving each tie's inner side as a column __tie0, __tie1 ...
    /// Null for any other query (one that groups, counts, takes TOP rows or numbers rows over a window).
    /// </summary>
    private (QuerySpecification Inner, List<(ScalarExpression Inner, ScalarExpression Outer)> Ties)? Correlated(QuerySpecification s)
    {
        if (s.FromClause == null || s.WhereClause == null || s.GroupByClause != null || s.HavingClause != null || s.TopRowFilter != null ||
            s.OffsetClause != null || s.ForClause != null || s.SelectElements.Any(e => e is SelectScalarExpression se && (ContainsAggregate(se.Expression) || Windowed(se))))
            return null;
        var ties = new List<(ScalarExpression Inner, ScalarExpression Outer)>();
        BooleanExpression? rest = null;
        foreach (var c in Conjuncts(s.WhereClause.SearchCondition))
        {
            if (c is BooleanComparisonExpression { ComparisonType: BooleanComparisonType.Equals } eq)
            {
                var first = OuterColumns(s, eq.FirstExpression).ToList();
                var second = OuterColumns(s, eq.SecondExpression).ToList();
                if (first.Count > 0 && first.All(o => o) && !second.Any(o => o)) { ties.Add((eq.SecondExpression, eq.FirstExpression)); continue; }
                if (second.Count > 0 && second.All(o => o) && !first.Any(o => o)) { ties.Add((eq.FirstExpression, eq.SecondExpression)); continue; }
            }
            rest = rest == null ? c : new BooleanBinaryExpression { BinaryExpressionType = BooleanBinaryExpressionType.And, FirstExpression = rest, SecondExpression = c };
        }
        if (ties.Count == 0) return null;
        var inner = new QuerySpecification { UniqueRowFilter = s.UniqueRowFilter, FromClause = s.FromClause, WhereClause = rest == null ? null : new WhereClause { SearchCondition = rest } };
        foreach (var e in s.SelectElements) inner.SelectElements.Add(e);
        if (ReadsOuterRow(inner)) return null;
        for (var i = 0; i < ties.Count; i++)
            inner.SelectElements.Add(new SelectScalarExpression { Expression = ties[i].Inner, ColumnName = new IdentifierOrValueExpression { Identifier = new Identifier { Value = "__tie" + i } } });
        return (inner, ties);
    }

    private static bool Windowed(TSqlFragment f)
    {
        var v = new WindowFinder();
        f.Accept(v);
        return v.Found;
    }

    private sealed class WindowFinder : TSqlFragmentVisitor
    {
        public bool Found;
        public override void Visit(OverClause node) => Found = true;
    }

    private static IEnumerable<BooleanExpression> Conjuncts(BooleanExpression b) => b switch
    {
        BooleanBinaryExpression { BinaryExpressionType: BooleanBinaryExpressionType.And } and => Conjuncts(and.FirstExpression).Concat(Conjuncts(and.SecondExpression)),
        BooleanParenthesisExpression p => Conjuncts(p.Expression),
        _ => new[] { b }
    };

    private sealed class InnerNames : TSqlFragmentVisitor
    {
        public readonly HashSet<string> Names = new(StringComparer.OrdinalIgnoreCase);
        public readonly List<NamedTableReference> Tables = new();
        public readonly List<ColumnReferenceExpression> Columns = new();
        public override void Visit(NamedTableReference node)
        {
            Tables.Add(node);
            Names.Add(node.SchemaObject.BaseIdentifier.Value);
            if (node.Alias != null) Names.Add(node.Alias.Value);
        }
        public override void Visit(QueryDerivedTable node) => Names.Add(node.Alias.Value);
        public override void Visit(ColumnReferenceExpression node) => Columns.Add(node);
    }

    private static bool YieldsOneRow(QuerySpecification s) =>
        s.FromClause == null || IsAggregate(s) ||
        (s.TopRowFilter?.Expression is IntegerLiteral lit && lit.Value == "1");

    private static readonly HashSet<string> Aggregates = new(StringComparer.OrdinalIgnoreCase) { "SUM", "COUNT", "MIN", "MAX", "AVG", "COUNT_BIG", "STRING_AGG" };

    private static bool ContainsAggregate(ScalarExpression e)
    {
        var v = new AggregateFinder();
        e.Accept(v);
        return v.Found;
    }

    private sealed class AggregateFinder : TSqlFragmentVisitor
    {
        public bool Found;
        public override void Visit(FunctionCall node)
        {
            if (node.OverClause == null && Aggregates.Contains(node.FunctionName.Value)) Found = true;
        }
        public override void ExplicitVisit(ScalarSubquery node) { }
    }

    private IEnumerable<string> ApplyColumns(QuerySpecification s)
    {
        foreach (var e in s.SelectElements)
        {
            if (e is SelectScalarExpression se)
            {
                var n = se.ColumnName?.Value ?? se.ColumnName?.Identifier?.Value ??
                        (se.Expression is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers[^1].Value : null);
                if (n != null) yield return n;
            }
            else if (e is SelectStarExpression && s.FromClause != null)
            {
                foreach (var t in s.FromClause.TableReferences)
                    foreach (var c in SourceColumns(t)) yield return c;
            }
        }
    }

    private string? ApplyExpression(QuerySpecification s, string column)
    {
        foreach (var e in s.SelectElements)
        {
            if (e is SelectScalarExpression se)
            {
                var n = se.ColumnName?.Value ?? se.ColumnName?.Identifier?.Value ??
                        (se.Expression is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers[^1].Value : null);
                if (n != null && n.Equals(column, StringComparison.OrdinalIgnoreCase)) return null_or(se);
            }
        }
        if (s.SelectElements.Any(e => e is SelectStarExpression)) return Quote(column);
        return null;

        string null_or(SelectScalarExpression se) => Expr(se.Expression);
    }

    private string ApplyColumn(QuerySpecification s, string column)
    {
        var applies = new Dictionary<string, QuerySpecification>(StringComparer.OrdinalIgnoreCase);
        // The column's expression is read in the apply's own FROM scope.
        return "(" + ApplyQuery(s, null, column) + ")";
    }

    private string ApplyQuery(QuerySpecification s, string? select, string? column = null, bool limit = true)
    {
        var applies = new Dictionary<string, QuerySpecification>(StringComparer.OrdinalIgnoreCase);
        var sources = new List<TableReference>();
        _applyScopes.Add(applies);
        _fromScopes.Add(sources);
        try
        {
            var extraWhere = new List<string>();
            string? from = null;
            if (s.FromClause != null)
                from = string.Join(", ", s.FromClause.TableReferences.Select(t => TableRef(t, applies, sources, extraWhere)));
            var sel = select ?? ApplyExpression(s, column!) ?? throw new NotSupportedException("SQL Server stand-in: no column " + column + " in APPLY: " + Text(s));
            var sb = new StringBuilder("SELECT ").Append(sel);
            if (from != null) sb.Append(" FROM ").Append(from);
            var where = new List<string>();
            if (s.WhereClause != null) where.Add("(" + Bool(s.WhereClause.SearchCondition) + ")");
            where.AddRange(extraWhere);
            if (where.Count > 0) sb.Append(" WHERE ").Append(string.Join(" AND ", where));
            if (s.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw Unsupported(g, "GROUP BY form"))));
            if (s.HavingClause != null) sb.Append(" HAVING ").Append(Bool(s.HavingClause.SearchCondition));
            sb.Append(OrderBy(s.OrderByClause));
            if (limit) sb.Append(" LIMIT 1");
            return sb.ToString();
        }
        finally
        {
            _applyScopes.RemoveAt(_applyScopes.Count - 1);
            _fromScopes.RemoveAt(_fromScopes.Count - 1);
        }
    }

    private IEnumerable<string> SourceColumns(TableReference t)
    {
        switch (t)
        {
            case NamedTableReference n: return _db.Columns(_session, n.SchemaObject.BaseIdentifier.Value, n.SchemaObject.DatabaseIdentifier?.Value);
            case QueryDerivedTable d when d.QueryExpression is QuerySpecification qs: return ApplyColumns(qs);
            case QualifiedJoin j: return SourceColumns(j.FirstTableReference).Concat(SourceColumns(j.SecondTableReference));
            case UnqualifiedJoin u: return SourceColumns(u.FirstTableReference).Concat(SourceColumns(u.SecondTableReference));
            case JoinParenthesisTableReference jp: return SourceColumns(jp.Join);
            default: return Array.Empty<string>();
        }
    }

    // ---------- expressions ----------

    public string Expr(ScalarExpression e)
    {
        switch (e)
        {
            case IntegerLiteral i: return i.Value;
            case NumericLiteral n: return n.Value;
            case RealLiteral r: return r.Value;
            case MoneyLiteral m: return m.Value.TrimStart('$');
            case StringLiteral s: return "'" + s.Value.Replace("'", "''") + "'";
            case NullLiteral: return "NULL";
            case BinaryLiteral b: return b.Value.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? "X'" + b.Value[2..] + "'" : b.Value;
            case DefaultLiteral: return "DEFAULT";
            case VariableReference v:
                return _substitutions.TryGetValue(v.Name.ToLowerInvariant(), out var sub) ? sub : Var(v.Name);
            case GlobalVariableExpression g:
                // @@ERROR is always 0 here, whereas SQL Server gives the error number of the last
                // statement. @@SPID is always 1, and @@SERVERNAME and @@VERSION are fixed texts
                // rather than the server's own values. Any other global variable throws.
                return g.Name.ToUpperInvariant() switch
                {
                    "@@ROWCOUNT" => "@__rowcount",
                    "@@IDENTITY" => "@__identity",
                    "@@ERROR" => "0",
                    "@@TRANCOUNT" => "@__trancount",
                    "@@SPID" => "1",
                    "@@SERVERNAME" => "'STANDIN'",
                    "@@VERSION" => "'SQL Server stand-in'",
                    _ => throw Unsupported(g)
                };
            case ColumnReferenceExpression c: return Column(c);
            case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
            case UnaryExpression u:
                return u.UnaryExpressionType switch
                {
                    UnaryExpressionType.Negative => "-" + Expr(u.Expression),
                    UnaryExpressionType.Positive => Expr(u.Expression),
                    _ => "~" + Expr(u.Expression)
                };
            case BinaryExpression b: return Binary(b);
            case ScalarSubquery sq: return "(" + Query(sq.QueryExpression) + ")";
            case FunctionCall f: return Function(f);
            case LeftFunctionCall l: return "substr(" + Expr(l.Parameters[0]) + ", 1, " + Expr(l.Parameters[1]) + ")";
            case RightFunctionCall r: return "tsql_right(" + Expr(r.Parameters[0]) + ", " + Expr(r.Parameters[1]) + ")";
            case ParameterlessCall pc:
                // Every parameterless call except CURRENT_TIMESTAMP gives the fixed text 'dbo';
                // this covers CURRENT_USER, SESSION_USER, SYSTEM_USER and USER. SQL Server gives
                // the session's own user or login name for these.
                return pc.ParameterlessCallType switch
                {
                    ParameterlessCallType.CurrentTimestamp => "tsql_getdate()",
                    _ => "'dbo'"
                };
            case CastCall cc: return "tsql_cast(" + Expr(cc.Parameter) + ", '" + TypeName(cc.DataType) + "', NULL, 0)";
            case TryCastCall tc: return "tsql_cast(" + Expr(tc.Parameter) + ", '" + TypeName(tc.DataType) + "', NULL, 1)";
            case ConvertCall cv: return "tsql_cast(" + Expr(cv.Parameter) + ", '" + TypeName(cv.DataType) + "', " + (cv.Style != null ? Expr(cv.Style) : "NULL") + ", 0)";
            case TryConvertCall tv: return "tsql_cast(" + Expr(tv.Parameter) + ", '" + TypeName(tv.DataType) + "', " + (tv.Style != null ? Expr(tv.Style) : "NULL") + ", 1)";
            case TryParseCall tp: return "tsql_cast(" + Expr(tp.StringValue) + ", '" + TypeName(tp.DataType) + "', NULL, 1)";
            case ParseCall pa: return "tsql_cast(" + Expr(pa.StringValue) + ", '" + TypeName(pa.DataType) + "', NULL, 0)";
            case IIfCall iif: return "(CASE WHEN " + Bool(iif.Predicate) + " THEN " + Expr(iif.ThenExpression) + " ELSE " + Expr(iif.ElseExpression) + " END)";
            case CoalesceExpression co: return "coalesce(" + string.Join(", ", co.Expressions.Select(Expr)) + (co.Expressions.Count == 1 ? ", NULL" : "") + ")";
            case NullIfExpression ni: return "nullif(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
            case SearchedCaseExpression sc:
                return "(CASE" + string.Concat(sc.WhenClauses.Select(w => " WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression))) +
                       (sc.ElseExpression != null ? " ELSE " + Expr(sc.ElseExpression) : "") + " END)";
            case SimpleCaseExpression ce:
                return "(CASE " + Expr(ce.InputExpression) + string.Concat(ce.WhenClauses.Select(w => " WHEN " + Expr(w.WhenExpression) + " THEN " + Expr(w.ThenExpression))) +
                       (ce.ElseExpression != null ? " ELSE " + Expr(ce.ElseExpression) : "") + " END)";
            default:
                throw Unsupported(e);
        }
    }

    private string Column(ColumnReferenceExpression c)
    {
        if (c.ColumnType == ColumnType.Wildcard)
            return c.MultiPartIdentifier == null ? "*" : string.Join(".", c.MultiPartIdentifier.Identifiers.Select(i => Quote(i.Value))) + ".*";
        if (c.ColumnType != ColumnType.Regular) throw Unsupported(c, "column " + c.ColumnType);
        var ids = c.MultiPartIdentifier.Identifiers;
        var col = ids[^1].Value;
        if (ids.Count >= 2)
        {
            var qualifier = ids[^2].Value;
            for (var i = _applyScopes.Count - 1; i >= 0; i--)
            {
                // A table or derived table of an inner FROM hides an outer APPLY of the same name.
                if (_fromScopes[i].Any(t => t is TableReferenceWithAlias a && qualifier.Equals(a.Alias?.Value ?? (t as NamedTableReference)?.SchemaObject.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase))) break;
                if (_applyScopes[i].TryGetValue(qualifier, out var ap)) return ApplyColumn(ap, col);
            }
            return Quote(qualifier) + "." + Quote(col);
        }
        // An unqualified name that only an APPLY gives.
        for (var i = _applyScopes.Count - 1; i >= 0 && _applyScopes.Any(a => a.Count > 0); i--)
        {
            // A name the scope's own tables give is theirs (inside an APPLY, its own FROM), not an outer APPLY's.
            if (_fromScopes[i].SelectMany(SourceColumns).Contains(col, StringComparer.OrdinalIgnoreCase)) break;
            if (_applyScopes[i].Count == 0) continue;
            foreach (var ap in _applyScopes[i].Values)
            {
                if (!ApplyColumns(ap).Contains(col, StringComparer.OrdinalIgnoreCase)) continue;
                if (_fromScopes[i].SelectMany(SourceColumns).Contains(col, StringComparer.OrdinalIgnoreCase)) break;
                return ApplyColumn(ap, col);
            }
        }
        return Quote(col);
    }

    private static bool IsText(ScalarExpression e) => e switch
    {
        StringLiteral => true,
        ParenthesisExpression p => IsText(p.Expression),
        BinaryExpression b when b.BinaryExpressionType == BinaryExpressionType.Add => IsText(b.FirstExpression) || IsText(b.SecondExpression),
        CastCall c => IsTextType(c.DataType),
        ConvertCall c => IsTextType(c.DataType),
        LeftFunctionCall or RightFunctionCall => true,
        FunctionCall f => f.FunctionName.Value.ToUpperInvariant() is "LTRIM" or "RTRIM" or "TRIM" or "SUBSTRING" or "REPLACE" or "UPPER" or "LOWER" or "CONCAT" or "FORMAT" or "STR" or "STUFF" or "REPLICATE",
        _ => false
    };

    /// <summary>An expression whose type is a datetime: a function of the schema that returns one, or a sum with such.</summary>
    private bool IsDate(ScalarExpression e) => e switch
    {
        ParenthesisExpression p => IsDate(p.Expression),
        BinaryExpression b when b.BinaryExpressionType == BinaryExpressionType.Add => IsDate(b.FirstExpression) || IsDate(b.SecondExpression),
        FunctionCall f => _db.GetRoutine(f.FunctionName.Value)?.Function?.ReturnType is ScalarFunctionReturnType r && TypeName(r.DataType).Contains("DATE"),
        _ => false
    };

    private static bool IsTextType(DataTypeReference t) => TypeName(t).Contains("CHAR") || TypeName(t).Contains("TEXT");

    private string Binary(BinaryExpression b)
    {
        var l = Expr(b.FirstExpression);
        var r = Expr(b.SecondExpression);
        switch (b.BinaryExpressionType)
        {
            case BinaryExpressionType.Add:
                // A datetime outranks text, as SQL Server's type precedence has it: the text is read as a datetime and added.
                if (IsDate(b.FirstExpression) || IsDate(b.SecondExpression)) return "tsql_add_date(" + l + ", " + r + ")";
                return IsText(b.FirstExpression) || IsText(b.SecondExpression) ? "(" + l + " || " + r + ")" : "tsql_add(" + l + ", " + r + ")";
            case BinaryExpressionType.Subtract: return "tsql_sub(" + l + ", " + r + ")";
            case BinaryExpressionType.Multiply: return "(" + l + " * " + r + ")";
            case BinaryExpressionType.Divide: return "tsql_div(" + l + ", " + r + ")";
            case BinaryExpressionType.Modulo: return "(" + l + " % " + r + ")";
            case BinaryExpressionType.BitwiseAnd: return "(" + l + " & " + r + ")";
            case BinaryExpressionType.BitwiseOr: return "(" + l + " | " + r + ")";
            default: return "((" + l + " | " + r + ") - (" + l + " & " + r + "))";
        }
    }

    public static string TypeName(DataTypeReference t)
    {
        if (t is SqlDataTypeReference s)
        {
            var name = s.SqlDataTypeOption.ToString().ToUpperInvariant();
            if (s.Parameters.Count > 0)
                name += "(" + string.Join(",", s.Parameters.Select(p => p is MaxLiteral ? "MAX" : p.Value)) + ")";
            return name;
        }
        if (t is UserDataTypeReference u) return u.Name.BaseIdentifier.Value.ToUpperInvariant() switch { "SYSNAME" => "NVARCHAR(128)", var x => x };
        // An xml type is kept as NVARCHAR(MAX) text here, so its values are not checked as XML the
        // way SQL Server checks them.
        if (t is XmlDataTypeReference) return "NVARCHAR(MAX)";
        throw Unsupported(t, "data type");
    }

    private static readonly Dictionary<string, string> Renamed = new(StringComparer.OrdinalIgnoreCase)
    {
        ["ISNULL"] = "ifnull", ["LEN"] = "tsql_len", ["GETDATE"] = "tsql_getdate", ["SYSDATETIME"] = "tsql_getdate", ["GETUTCDATE"] = "tsql_getutcdate",
        ["CHARINDEX"] = "tsql_charindex", ["STUFF"] = "tsql_stuff", ["NEWID"] = "tsql_newid", ["SUBSTRING"] = "tsql_substring",
        ["REPLICATE"] = "tsql_replicate", ["SPACE"] = "tsql_space", ["REVERSE"] = "tsql_reverse", ["STR"] = "tsql_str",
        ["CONCAT"] = "tsql_concat", ["CONCAT_WS"] = "tsql_concat_ws", ["FORMAT"] = "tsql_format", ["ISNUMERIC"] = "tsql_isnumeric", ["ISDATE"] = "tsql_isdate",
        ["YEAR"] = "tsql_year", ["MONTH"] = "tsql_month", ["DAY"] = "tsql_day", ["EOMONTH"] = "tsql_eomonth",
        ["FLOOR"] = "tsql_floor", ["CEILING"] = "tsql_ceiling", ["ROUND"] = "tsql_round", ["POWER"] = "tsql_power", ["SQRT"] = "tsql_sqrt",
        ["SIGN"] = "sign", ["ABS"] = "abs", ["UPPER"] = "upper", ["LOWER"] = "lower", ["LTRIM"] = "ltrim", ["RTRIM"] = "rtrim", ["TRIM"] = "trim",
        ["REPLACE"] = "replace", ["COUNT_BIG"] = "count", ["ASCII"] = "unicode", ["UNICODE"] = "unicode", ["CHAR"] = "char", ["NCHAR"] = "char",
        ["OBJECT_ID"] = "tsql_object_id", ["DATALENGTH"] = "tsql_datalength", ["PATINDEX"] = "tsql_patindex", ["DB_NAME"] = "tsql_db_name", ["DB_ID"] = "tsql_db_id",
        ["TRANSLATE"] = "tsql_translate", ["IDENT_CURRENT"] = "tsql_ident_current",
        ["SERVERPROPERTY"] = "tsql_serverproperty", ["HOST_NAME"] = "tsql_host_name", ["SUSER_SNAME"] = "tsql_suser_sname", ["RAND"] = "tsql_rand", ["STRING_AGG"] = "group_concat", ["PI"] = "tsql_pi",
        ["LOG"] = "tsql_log", ["EXP"] = "tsql_exp", ["SQUARE"] = "tsql_square",
    };

    private static readonly HashSet<string> Native = new(StringComparer.OrdinalIgnoreCase)
    {
        "SUM", "COUNT", "MIN", "MAX", "AVG", "ROW_NUMBER", "RANK", "DENSE_RANK", "NTILE", "LAG", "LEAD", "FIRST_VALUE", "LAST_VALUE"
    };

    private string Function(FunctionCall f)
    {
        var name = f.FunctionName.Value;
        string call;
        var args = f.Parameters;
        var upper = name.ToUpperInvariant();
        // Calls on a target other than a multi-part name throw. This includes the xml methods such
        // as value() and query(), which SQL Server runs.
        if (f.CallTarget != null && f.CallTarget is not MultiPartIdentifierCallTarget)
            throw Unsupported(f, "method call");
        if (f.CallTarget == null && upper is "DATEADD" or "DATEDIFF" or "DATEPART" or "DATENAME" or "DATEDIFF_BIG")
        {
            var part = args[0] is ColumnReferenceExpression pc ? pc.MultiPartIdentifier.Identifiers[^1].Value : args[0] is StringLiteral ps ? ps.Value :
                args[0] is IdentifierLiteral il ? il.Value : throw Unsupported(f, "date part " + args[0].GetType().Name);
            call = "tsql_" + upper.ToLowerInvariant().Replace("_big", "") + "('" + part.ToLowerInvariant() + "'" + string.Concat(args.Skip(1).Select(a => ", " + Expr(a))) + ")";
        }
        else if (f.CallTarget == null && upper == "SCOPE_IDENTITY")
        {
            call = "@__identity";
        }
        else if (f.CallTarget == null && upper == "CHOOSE")
        {
            call = "(CASE " + Expr(args[0]) + string.Concat(args.Skip(1).Select((a, i) => " WHEN " + (i + 1) + " THEN " + Expr(a))) + " END)";
        }
        else if (f.CallTarget == null && (Native.Contains(name) || Renamed.ContainsKey(name)))
        {
            var fn = Renamed.TryGetValue(name, out var r) ? r : name.ToLowerInvariant();
            var list = string.Join(", ", args.Select(a => a is ColumnReferenceExpression { ColumnType: ColumnType.Wildcard } ? "*" : Expr(a)));
            if (upper == "COUNT" && args.Count == 0) list = "*";
            if (upper == "STRING_AGG" && f.WithinGroupClause != null)
                throw Unsupported(f, "STRING_AGG WITHIN GROUP");
            call = fn + "(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + list + ")";
        }
        else
        {
            // The program's own function, written in the schema.
            var routine = _db.GetRoutine(name);
            if (routine == null) throw new NotSupportedException("SQL Server stand-in: no function " + name + ": " + Text(f));
            // DEFAULT as an argument of one of the schema's scalar functions is passed as NULL
            // here. SQL Server passes the parameter's declared default, as FunctionTable does here
            // for inline table functions.
            call = Quote(routine.Name) + "(" + string.Join(", ", args.Select(a => a is DefaultLiteral ? "NULL" : Expr(a))) + ")";
        }
        if (f.OverClause != null)
        {
            var o = f.OverClause;
            var parts = new List<string>();
            if (o.Partitions.Count > 0) parts.Add("PARTITION BY " + string.Join(", ", o.Partitions.Select(Expr)));
            if (o.OrderByClause != null) parts.Add(OrderBy(o.OrderByClause).Trim());
            // A window frame (ROWS or RANGE) in an OVER clause throws here, although SQL Server
            // accepts one.
            if (o.WindowFrameClause != null) throw Unsupported(o.WindowFrameClause, "window frame");
            call += " OVER (" + string.Join(" ", parts) + ")";
        }
        return call;
    }

    // ---------- conditions ----------

    public string Bool(BooleanExpression b)
    {
        switch (b)
        {
            case BooleanComparisonExpression c:
                {
                    var op = c.ComparisonType switch
                    {
                        BooleanComparisonType.Equals => " = ",
                        BooleanComparisonType.GreaterThan => " > ",
                        BooleanComparisonType.LessThan => " < ",
                        BooleanComparisonType.GreaterThanOrEqualTo => " >= ",
                        BooleanComparisonType.LessThanOrEqualTo => " <= ",
                        BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation => " <> ",
                        BooleanComparisonType.NotLessThan => " >= ",
                        BooleanComparisonType.NotGreaterThan => " <= ",
                        _ => throw Unsupported(c, "comparison " + c.ComparisonType)
                    };
                    return (DateText(c.FirstExpression, c.SecondExpression) ?? TextAsNumber(c.FirstExpression, c.SecondExpression)) + op +
                           (DateText(c.SecondExpression, c.FirstExpression) ?? TextAsNumber(c.SecondExpression, c.FirstExpression));
                }
            case BooleanBinaryExpression bb:
                return "(" + Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression) + ")";
            case BooleanNotExpression n: return "NOT (" + Bool(n.Expression) + ")";
            case BooleanParenthesisExpression p: return "(" + Bool(p.Expression) + ")";
            case BooleanIsNullExpression isn: return Expr(isn.Expression) + (isn.IsNot ? " IS NOT NULL" : " IS NULL");
            case LikePredicate l:
                return (l.NotDefined ? "NOT " : "") + "tsql_like(" + Expr(l.FirstExpression) + ", " + Expr(l.SecondExpression) +
                       (l.EscapeExpression != null ? ", " + Expr(l.EscapeExpression) : "") + ")";
            case InPredicate inp:
                {
                    var list = inp.Subquery != null ? Query(inp.Subquery.QueryExpression) : string.Join(", ", inp.Values.Select(Comparand));
                    return Comparand(inp.Expression) + (inp.NotDefined ? " NOT IN (" : " IN (") + list + ")";
                }
            case ExistsPredicate ex: return "EXISTS (" + Query(ex.Subquery.QueryExpression) + ")";
            case BooleanTernaryExpression t:
                return Comparand(t.FirstExpression) + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") +
                       Comparand(t.SecondExpression) + " AND " + Comparand(t.ThirdExpression);
            case SubqueryComparisonPredicate sp:
                // Comparisons with ANY, ALL or SOME over a subquery throw here, although SQL
                // Server runs them.
                throw Unsupported(sp, "ANY/ALL/SOME");
            default:
                throw Unsupported(b);
        }
    }

    // Text compares as SQL Server's default collation does: without case and trailing spaces.
    // SQL Server compares a text with a number as numbers (int outranks varchar); SQLite puts every number
    // before every text. A text function's result compared with a number or a variable holding one is
    // made a number first.
    private static readonly HashSet<string> TextFunctions = new(StringComparer.OrdinalIgnoreCase) { "SUBSTRING", "LEFT", "RIGHT", "REPLACE", "LTRIM", "RTRIM", "STUFF" };

    private string TextAsNumber(ScalarExpression e, ScalarExpression other)
    {
        bool IsText(ScalarExpression x) => x is FunctionCall f && TextFunctions.Contains(f.FunctionName.Value)
            || x is SearchedCaseExpression c && c.WhenClauses.Any(w => IsText(w.ThenExpression));
        if (!IsText(e)) return Comparand(e);
        var other0 = other is UnaryExpression u ? u.Expression : other;
        if (other0 is IntegerLiteral or NumericLiteral) return "CAST(" + Expr(e) + " AS NUMERIC)";
        if (other0 is VariableReference)
            return "(CASE WHEN typeof(" + Expr(other0) + ") IN ('integer', 'real') THEN CAST(" + Expr(e) + " AS NUMERIC) ELSE " + Expr(e) + " END) COLLATE TSQL";
        return Comparand(e);
    }

    // A Gregorian date written as text ('2024/05/01', as GetSystemDateToSql writes it) compared with a stored date: SQL
    // Server turns the text into a date. The stand-in keeps dates as 'yyyy-MM-dd[ HH:mm:ss.fff]' text, so where the other
    // side holds such a value the literal takes its form; solar dates kept as text ('1403/02/01', years before 1753) stay.
    private string? DateText(ScalarExpression e, ScalarExpression other)
    {
        if (e is not StringLiteral lit || other is StringLiteral || SlashDate(lit.Value) is not { } iso) return null;
        var o = Expr(other);
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        return "(CASE WHEN " + o + " GLOB '[0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9]' THEN '" + iso[..10] +
               "' WHEN " + o + " GLOB '[0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9] *' THEN '" + DateTime.Parse(iso, inv).ToString(TSqlFunctions.DateFormat, inv) +
               "' ELSE " + Comparand(e) + " END)";
    }

    private string Comparand(ScalarExpression e)
    {
        var s = e is StringLiteral sl && SlashDate(sl.Value) is { } iso ? "'" + iso + "'" : Expr(e);
        return e is ColumnReferenceExpression ? s : s + " COLLATE TSQL";
    }

    // A date written yyyy/MM/dd[ HH:mm:ss[:fff]] and compared, as the server reads it: in the form dates are kept in. Years
    // before 1753 (no datetime has them) are left as text: solar-calendar dates are written the same way.
    private static string? SlashDate(string text)
    {
        var m = System.Text.RegularExpressions.Regex.Match(text, @"^(\d{4})/(\d{2})/(\d{2})(?: (\d{2}:\d{2}:\d{2})(?:[:.](\d{3}))?)?$");
        if (!m.Success || int.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) < 1753) return null;
        return m.Groups[1].Value + "-" + m.Groups[2].Value + "-" + m.Groups[3].Value +
               (m.Groups[4].Success ? " " + m.Groups[4].Value + (m.Groups[5].Success ? "." + m.Groups[5].Value : "") : "");
    }

    // ---------- data changes ----------

    private string Target(TableReference t) => t switch
    {
        NamedTableReference n => TableName(n.SchemaObject),
        VariableTableReference v => "{{tv:" + v.Variable.Name.ToLowerInvariant() + "}}",
        _ => throw Unsupported(t, "target")
    };

    private static string? TargetAlias(TableReference t) => t switch
    {
        NamedTableReference n => n.Alias?.Value ?? n.SchemaObject.BaseIdentifier.Value,
        VariableTableReference v => v.Alias?.Value ?? v.Variable.Name,
        _ => null
    };

    private string Returning(OutputClause? o) => o == null ? "" : Returning(o.SelectColumns);

    private string Returning(IList<SelectElement> columns)
    {
        return " RETURNING " + string.Join(", ", columns.Select(c =>
        {
            if (c is SelectScalarExpression se && se.Expression is ColumnReferenceExpression cr)
            {
                var ids = cr.MultiPartIdentifier?.Identifiers;
                if (cr.ColumnType == ColumnType.Wildcard) return "*";
                var col = Quote(ids![^1].Value);
                var alias = se.ColumnName?.Value ?? se.ColumnName?.Identifier?.Value ?? ids[^1].Value;
                return col + " AS " + Quote(alias);
            }
            if (c is SelectStarExpression) return "*";
            // A value that is no column of the row (a variable of the batch): OUTPUT INTO takes it along.
            if (c is SelectScalarExpression other && other.Expression is VariableReference)
                return Expr(other.Expression) + (other.ColumnName != null ? " AS " + Quote(other.ColumnName.Value) : "");
            throw Unsupported(c, "OUTPUT column");
        }));
    }

    public string Insert(InsertStatement st, out string targetTable)
    {
        var spec = st.InsertSpecification;
        var sb = new StringBuilder();
        Ctes(st.WithCtesAndXmlNamespaces, sb);
        targetTable = Target(spec.Target);
        sb.Append("INSERT INTO ").Append(targetTable);
        if (spec.Columns.Count > 0)
            sb.Append(" (").Append(string.Join(", ", spec.Columns.Select(c => Quote(c.MultiPartIdentifier.Identifiers[^1].Value)))).Append(')');
        switch (spec.InsertSource)
        {
            case ValuesInsertSource v when v.IsDefaultValues:
                sb.Append(" DEFAULT VALUES");
                break;
            case ValuesInsertSource v:
                sb.Append(" VALUES ").Append(string.Join(", ", v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expr)) + ")")));
                break;
            case SelectInsertSource s:
                sb.Append(' ').Append(Query(s.Select));
                if (s.Select is QuerySpecification) { }
                break;
            default:
                throw Unsupported(spec.InsertSource, "INSERT source");
        }
        // INSERT TOP throws here, and so does an INSERT with both OUTPUT and OUTPUT INTO; SQL
        // Server accepts both.
        if (spec.TopRowFilter != null) throw Unsupported(spec.TopRowFilter, "INSERT TOP");
        if (spec.OutputClause != null && spec.OutputIntoClause != null) throw Unsupported(spec.OutputClause, "OUTPUT beside OUTPUT INTO");
        // OUTPUT INTO: the rows come back to the runner, which writes them into the INTO table.
        sb.Append(spec.OutputIntoClause != null ? Returning(spec.OutputIntoClause.SelectColumns) : Returning(spec.OutputClause));
        return sb.ToString();
    }

    public string Update(UpdateStatement st)
    {
        var spec = st.UpdateSpecification;
        // OUTPUT INTO and UPDATE TOP throw here, although SQL Server accepts both on an UPDATE.
        if (spec.OutputIntoClause != null) throw Unsupported(spec.OutputIntoClause, "OUTPUT INTO");
        if (spec.TopRowFilter != null) throw Unsupported(spec.TopRowFilter, "UPDATE TOP");
        var sb = new StringBuilder();
        Ctes(st.WithCtesAndXmlNamespaces, sb);
        var sets = spec.SetClauses.Select(c => c as AssignmentSetClause ?? throw Unsupported(c, "SET clause")).ToList();
        // An assignment to a variable in the SET list, such as SET @v = col = expr, throws here,
        // although SQL Server allows it.
        if (sets.Any(s => s.Variable != null)) throw Unsupported(spec, "variable assignment in UPDATE");
        if (spec.FromClause == null)
        {
            sb.Append("UPDATE ").Append(Target(spec.Target)).Append(" SET ");
            sb.Append(string.Join(", ", sets.Select(s => Quote(s.Column.MultiPartIdentifier.Identifiers[^1].Value) + " = " + SetValue(s))));
            if (spec.WhereClause != null) sb.Append(" WHERE ").Append(Bool(spec.WhereClause.SearchCondition));
            sb.Append(Returning(spec.OutputClause));
            return sb.ToString();
        }
        // UPDATE alias SET ... FROM a join: each row of the target takes its values from its row of the join.
        var (table, alias, fromText, whereText) = JoinedTarget(spec.Target, spec.FromClause, spec.WhereClause);
        sb.Append("UPDATE ").Append(table).Append(" AS \"__t\" SET ");
        sb.Append(string.Join(", ", sets.Select(s => Quote(s.Column.MultiPartIdentifier.Identifiers[^1].Value) + " = (SELECT " + SetValue(s) +
            " FROM " + fromText + " WHERE " + whereText + Quote(alias) + ".rowid = \"__t\".rowid LIMIT 1)")));
        sb.Append(" WHERE \"__t\".rowid IN (SELECT ").Append(Quote(alias)).Append(".rowid FROM ").Append(fromText);
        if (whereText.Length > 0) sb.Append(" WHERE ").Append(whereText[..^5]);
        sb.Append(')');
        sb.Append(Returning(spec.OutputClause));
        return sb.ToString();
    }

    private string SetValue(AssignmentSetClause s)
    {
        var col = Quote(s.Column.MultiPartIdentifier.Identifiers[^1].Value);
        var v = Expr(s.NewValue);
        // Only =, +=, -=, *= and /= are handled. The compound assignments %=, &=, |= and ^= throw
        // here, although SQL Server accepts them.
        return s.AssignmentKind switch
        {
            AssignmentKind.Equals => v,
            AssignmentKind.AddEquals => "tsql_add(" + col + ", " + v + ")",
            AssignmentKind.SubtractEquals => "(" + col + " - " + v + ")",
            AssignmentKind.MultiplyEquals => "(" + col + " * " + v + ")",
            AssignmentKind.DivideEquals => "tsql_div(" + col + ", " + v + ")",
            _ => throw Unsupported(s, "assignment " + s.AssignmentKind)
        };
    }

    // The target named by alias (or by name) in a FROM clause: its table, the alias the FROM gives it,
    // the FROM's text and its WHERE (ending in " AND " when not empty).
    private (string table, string alias, string from, string where) JoinedTarget(TableReference target, FromClause from, WhereClause? where)
    {
        var name = TargetAlias(target)!;
        string? table = null, alias = null;
        foreach (var t in Flatten(from.TableReferences))
        {
            var a = TargetAlias(t);
            if (a != null && a.Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                table = Target(t);
                alias = a;
                break;
            }
        }
        if (table == null)
        {
            // The target is not in the FROM: it is joined to it by the WHERE.
            var applies0 = new Dictionary<string, QuerySpecification>(StringComparer.OrdinalIgnoreCase);
            var sources0 = new List<TableReference>();
            _applyScopes.Add(applies0);
            _fromScopes.Add(sources0);
            try
            {
                var extra0 = new List<string>();
                var f0 = Target(target) + " AS " + Quote(name) + ", " + string.Join(", ", from.TableReferences.Select(t => TableRef(t, applies0, sources0, extra0)));
                var w0 = new List<string>();
                if (where != null) w0.Add("(" + Bool(where.SearchCondition) + ")");
                w0.AddRange(extra0);
                return (Target(target), name, f0, w0.Count > 0 ? string.Join(" AND ", w0) + " AND " : "");
            }
            finally { _applyScopes.RemoveAt(_applyScopes.Count - 1); _fromScopes.RemoveAt(_fromScopes.Count - 1); }
        }
        var applies = new Dictionary<string, QuerySpecification>(StringComparer.OrdinalIgnoreCase);
        var sources = new List<TableReference>();
        _applyScopes.Add(applies);
        _fromScopes.Add(sources);
        try
        {
            var extra = new List<string>();
            var f = string.Join(", ", from.TableReferences.Select(t => TableRef(t, applies, sources, extra)));
            var w = new List<string>();
            if (where != null) w.Add("(" + Bool(where.SearchCondition) + ")");
            w.AddRange(extra);
            return (table, alias!, f, w.Count > 0 ? string.Join(" AND ", w) + " AND " : "");
        }
        finally { _applyScopes.RemoveAt(_applyScopes.Count - 1); _fromScopes.RemoveAt(_fromScopes.Count - 1); }
    }

    private static IEnumerable<TableReference> Flatten(IEnumerable<TableReference> refs)
    {
        foreach (var t in refs)
        {
            switch (t)
            {
                case QualifiedJoin j:
                    foreach (var x in Flatten(new[] { j.FirstTableReference, j.SecondTableReference })) yield return x;
                    break;
                case UnqualifiedJoin u:
                    foreach (var x in Flatten(new[] { u.FirstTableReference, u.SecondTableReference })) yield return x;
                    break;
                case JoinParenthesisTableReference p:
                    foreach (var x in Flatten(new[] { p.Join })) yield return x;
                    break;
                default:
                    yield return t;
                    break;
            }
        }
    }

    public string Delete(DeleteStatement st)
    {
        var spec = st.DeleteSpecification;
        // OUTPUT INTO and DELETE TOP throw here, although SQL Server accepts both on a DELETE.
        if (spec.OutputIntoClause != null) throw Unsupported(spec.OutputIntoClause, "OUTPUT INTO");
        if (spec.TopRowFilter != null) throw Unsupported(spec.TopRowFilter, "DELETE TOP");
        var sb = new StringBuilder();
        Ctes(st.WithCtesAndXmlNamespaces, sb);
        if (spec.FromClause == null)
        {
            sb.Append("DELETE FROM ").Append(Target(spec.Target));
            if (spec.WhereClause != null) sb.Append(" WHERE ").Append(Bool(spec.WhereClause.SearchCondition));
        }
        else
        {
            var (table, alias, fromText, whereText) = JoinedTarget(spec.Target, spec.FromClause, spec.WhereClause);
            sb.Append("DELETE FROM ").Append(table).Append(" WHERE rowid IN (SELECT ").Append(Quote(alias)).Append(".rowid FROM ").Append(fromText);
            if (whereText.Length > 0) sb.Append(" WHERE ").Append(whereText[..^5]);
            sb.Append(')');
        }
        sb.Append(Returning(spec.OutputClause));
        return sb.ToString();
    }

    // ---------- tables ----------

    public string CreateTable(string name, TableDefinition def, bool temp, out string? identity)
    {
        identity = null;
        var pk = new List<string>();
        foreach (var c in def.TableConstraints.OfType<UniqueConstraintDefinition>().Where(u => u.IsPrimaryKey))
            pk.AddRange(c.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers[^1].Value));
        foreach (var c in def.ColumnDefinitions)
            if (c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => u.IsPrimaryKey)) pk.Add(c.ColumnIdentifier.Value);
        var cols = new List<string>();
        var identityAsKey = false;
        foreach (var c in def.ColumnDefinitions)
        {
            var colName = c.ColumnIdentifier.Value;
            if (c.ComputedColumnExpression != null)
            {
                cols.Add(Quote(colName) + " AS (" + Expr(c.ComputedColumnExpression) + ")");
                continue;
            }
            // The declared length is dropped from the type name, and SQLite does not enforce
            // lengths. A text longer than its column's length is stored whole, whereas SQL Server
            // by default refuses it with a truncation error.
            var type = TypeName(c.DataType).Replace("(MAX)", "");
            var sb = new StringBuilder(Quote(colName)).Append(' ');
            // The IDENTITY seed and increment are never read. An identity that is the key counts
            // up from 1 through SQLite's AUTOINCREMENT, and any other identity gets the column's
            // maximum plus 1 from the trigger below. SQL Server starts at the seed and steps by
            // the increment.
            if (c.IdentityOptions != null)
            {
                identity = colName;
                if (pk.Count <= 1 && (pk.Count == 0 || pk[0].Equals(colName, StringComparison.OrdinalIgnoreCase)))
                {
                    sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT");
                    identityAsKey = true;
                    cols.Add(sb.ToString());
                    continue;
                }
                sb.Append(type.Replace("INT", "INTEGER").Replace("BIGINTEGER", "INTEGER"));
            }
            else sb.Append(type.Replace(" ", ""));
            if (type.Contains("CHAR") || type.Contains("TEXT")) sb.Append(" COLLATE TSQL");
            if (c.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable)) sb.Append(" NOT NULL");
            if (c.DefaultConstraint != null) sb.Append(" DEFAULT (").Append(DefaultValue(c.DefaultConstraint.Expression)).Append(')');
            if (c.Constraints.OfType<UniqueConstraintDefinition>().Any(u => !u.IsPrimaryKey)) sb.Append(" UNIQUE");
            cols.Add(sb.ToString());
        }
        if (pk.Count > 0 && !identityAsKey)
            cols.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(Quote)) + ")");
        foreach (var u in def.TableConstraints.OfType<UniqueConstraintDefinition>().Where(u => !u.IsPrimaryKey))
            cols.Add("UNIQUE (" + string.Join(", ", u.Columns.Select(x => Quote(x.Column.MultiPartIdentifier.Identifiers[^1].Value))) + ")");
        var create = "CREATE " + (temp ? "TEMP " : "") + "TABLE " + name + " (" + string.Join(", ", cols) + ")";
        if (identity != null && !identityAsKey)
        {
            // An identity that is not the key: a trigger numbers the new row.
            var id = Quote(identity);
            create += "; CREATE " + (temp ? "TEMP " : "") + "TRIGGER " + Quote("__identity_" + name.Trim('"')) + " AFTER INSERT ON " + name +
                      " WHEN NEW." + id + " IS NULL BEGIN UPDATE " + name + " SET " + id + " = (SELECT ifnull(max(" + id + "), 0) + 1 FROM " + name +
                      ") WHERE rowid = NEW.rowid; END";
        }
        return create;
    }

    private string DefaultValue(ScalarExpression e)
    {
        // A default is a constant in SQLite; the clock is its own.
        var text = Expr(e);
        return text.Replace("tsql_getdate()", "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')")
                   .Replace("tsql_newid()", "upper(substr(hex(randomblob(16)),1,8)||'-'||substr(hex(randomblob(16)),1,4)||'-'||substr(hex(randomblob(16)),1,4)||'-'||substr(hex(randomblob(16)),1,4)||'-'||substr(hex(randomblob(16)),1,12))");
    }
}
