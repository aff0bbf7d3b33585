// Stand-in, not the program's own code: part of the SQL Server stand-in (see SqlServerStandIn.cs).
// SQL Server's built-in functions, its conversions (CAST / CONVERT with the date styles used), the
// + that joins text, the LIKE patterns and the collation (no case, no trailing spaces), as SQLite
// functions; and the reading of a result into the types SQL Server gives.
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Stubs.SqlServer;

internal static class TSqlFunctions
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

    /// <summary>The database files of the data folder: the server's databases.</summary>
    private static string[] DatabaseFiles() =>
        Directory.Exists(SqlServerStandIn.DataFolder) ? Directory.GetFiles(SqlServerStandIn.DataFolder, "*.db") : Array.Empty<string>();

    /// <summary>A database's size in 8 KB pages, its write-ahead log counted.</summary>
    private static long FilePages(string catalog)
    {
        var file = DatabaseFiles().FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(catalog, StringComparison.OrdinalIgnoreCase))
                   ?? throw new StandInSqlException($"Database '{catalog}' does not exist.", 911);
        var bytes = new FileInfo(file).Length + (File.Exists(file + "-wal") ? new FileInfo(file + "-wal").Length : 0);
        return (bytes + 8191) / 8192;
    }

    // The server's options (sp_configure, RECONFIGURE, sys.configurations): name -> [configured value, value in use],
    // from SQL Server's defaults for the options the program sets.
    private static string ConfigurationsFile => Path.Combine(SqlServerStandIn.DataFolder, "master.configurations.json");
    private static readonly object ConfigurationsGate = new();

    private static Dictionary<string, long[]> Configurations()
    {
        // Only these two options and any already in the file exist here, so any other name SQL
        // Server knows gives error 15123.
        var defaults = new Dictionary<string, long[]>(StringComparer.OrdinalIgnoreCase) { ["show advanced options"] = [0, 0], ["clr enabled"] = [0, 0] };
        if (File.Exists(ConfigurationsFile))
            foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, long[]>>(File.ReadAllText(ConfigurationsFile))!) defaults[kv.Key] = kv.Value;
        return defaults;
    }

    public static (long Value, long InUse) Configuration(string option)
    {
        lock (ConfigurationsGate)
            return Configurations().TryGetValue(option, out var v) ? (v[0], v[1])
                : throw new StandInSqlException($"The configuration option '{option}' does not exist, or it may be an advanced option.", 15123);
    }

    public static void Configure(string option, long value)
    {
        lock (ConfigurationsGate)
        {
            var all = Configurations();
            if (!all.TryGetValue(option, out var v)) throw new StandInSqlException($"The configuration option '{option}' does not exist, or it may be an advanced option.", 15123);
            // The value is stored without a range check, where sp_configure in SQL Server rejects
            // a value outside the option's range.
            v[0] = value;
            File.WriteAllText(ConfigurationsFile, JsonSerializer.Serialize(all));
        }
    }

    /// <summary>RECONFIGURE: the configured values go in use.</summary>
    public static void Reconfigure()
    {
        lock (ConfigurationsGate)
        {
            var all = Configurations();
            foreach (var v in all.Values) v[1] = v[0];
            File.WriteAllText(ConfigurationsFile, JsonSerializer.Serialize(all));
        }
    }

    private static string BackupHistoryFile => Path.Combine(SqlServerStandIn.DataFolder, "msdb.backups.json");
    private static readonly object BackupHistoryGate = new();

    /// <summary>The server's backup history (msdb's backupset and backupmediafamily), one record a backup.</summary>
    public static void RecordBackup(string database, string path, DateTime started, DateTime finished)
    {
        lock (BackupHistoryGate)
        {
            var list = JsonSerializer.Deserialize<List<Dictionary<string, object>>>(BackupHistory()) ?? new();
            list.Add(new() { ["media_set_id"] = list.Count + 1, ["database_name"] = database, ["physical_device_name"] = path,
                ["backup_start_date"] = started.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), ["backup_finish_date"] = finished.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) });
            File.WriteAllText(BackupHistoryFile, JsonSerializer.Serialize(list));
        }
    }

    private static string BackupHistory()
    {
        lock (BackupHistoryGate)
            return File.Exists(BackupHistoryFile) ? File.ReadAllText(BackupHistoryFile) : "[]";
    }

    public static void Register(SqliteConnection c, Session session)
    {
        // The comparison goes by code point once case is ignored, so punctuation and accented
        // letters sort by their code, not by the linguistic order of SQL Server's collations.
        c.CreateCollation("TSQL", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
        c.CreateFunction<object?, object?, object?>("tsql_add", (object? a, object? b) => Add(a, b));
        c.CreateFunction<object?, object?, object?>("tsql_add_date", (object? a, object? b) => AddDate(a, b));
        c.CreateFunction<object?, object?, object?>("tsql_sub", (object? a, object? b) => Sub(a, b));
        c.CreateFunction<object?, object?, object?>("tsql_div", (object? a, object? b) => Div(a, b), isDeterministic: true); // a computed column may divide
        c.CreateFunction<object?, string, object?, long, object>("tsql_cast", (object? v, string t, object? style, long isTry) => ToSqlite(v is null or DBNull ? null : Cast(v, t, style is null or DBNull ? null : Convert.ToInt32(style, Inv), isTry == 1)));
        c.CreateFunction("tsql_getdate", () => DateTime.Now.ToString(DateFormat, Inv));
        c.CreateFunction("tsql_getutcdate", () => DateTime.UtcNow.ToString(DateFormat, Inv));
        c.CreateFunction("tsql_newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
        c.CreateFunction("tsql_len", (object? s) => s is null or DBNull ? null : (object)(long)Str(s).TrimEnd(' ').Length);
        // Every string counts two bytes a character and every number counts 8 bytes, where SQL
        // Server gives one byte a character for varchar and 4 bytes for an int.
        c.CreateFunction("tsql_datalength", (object? s) => s is null or DBNull ? null : s is byte[] b ? b.Length : s is string t ? (object)(long)(t.Length * 2) : 8L);
        c.CreateFunction("tsql_charindex", (object?[] a) => Null(a, 2) ? null : (object)(long)(Str(a[1]!).IndexOf(Str(a[0]!), a.Length > 2 && a[2] is not (null or DBNull) ? Math.Max(0, (int)Convert.ToInt64(a[2], Inv) - 1) : 0, StringComparison.OrdinalIgnoreCase) + 1));
        // LikeRegex anchors at both ends, so the pattern with its % cut off must match the whole
        // string: PATINDEX('%b%', 'abc') gives 0 here and 2 in SQL Server.
        c.CreateFunction("tsql_patindex", (object? p, object? s) => p is null or DBNull || s is null or DBNull ? null : (object)(long)(LikeRegex(Str(p).Trim('%'), null).Match(Str(s)) is { Success: true } m ? m.Index + 1 : 0));
        c.CreateFunction("tsql_stuff", (object? s, object? start, object? len, object? ins) => Stuff(s, start, len, ins));
        c.CreateFunction("tsql_substring", (object? s, object? start, object? len) => Substring(s, start, len));
        c.CreateFunction("tsql_right", (object? s, object? n) => s is null or DBNull || n is null or DBNull ? null : Str(s) is var t && Convert.ToInt32(n, Inv) is var k ? t[Math.Max(0, t.Length - k)..] : null);
        // A negative count gives an empty string here, for both REPLICATE and SPACE, where SQL
        // Server returns NULL.
        c.CreateFunction("tsql_replicate", (object? s, object? n) => s is null or DBNull || n is null or DBNull ? null : string.Concat(Enumerable.Repeat(Str(s), Math.Max(0, Convert.ToInt32(n, Inv)))));
        c.CreateFunction("tsql_space", (object? n) => n is null or DBNull ? null : new string(' ', Math.Max(0, Convert.ToInt32(n, Inv))));
        c.CreateFunction("tsql_reverse", (object? s) => s is null or DBNull ? null : new string(Str(s).Reverse().ToArray()));
        // A number wider than the length comes back at full width here, where SQL Server fills the
        // result with asterisks, as STR(123456, 3) gives '***'.
        c.CreateFunction("tsql_str", (object?[] a) => Null(a, 1) ? null : Math.Round(Convert.ToDouble(a[0], Inv), a.Length > 2 ? Convert.ToInt32(a[2], Inv) : 0, MidpointRounding.AwayFromZero)
            .ToString("F" + (a.Length > 2 ? Convert.ToInt32(a[2], Inv) : 0), Inv).PadLeft(a.Length > 1 ? Convert.ToInt32(a[1], Inv) : 10));
        c.CreateFunction("tsql_concat", (object?[] a) => string.Concat(a.Select(x => x is null or DBNull ? "" : Str(x))));
        c.CreateFunction("tsql_concat_ws", (object?[] a) => string.Join(Str(a[0] ?? ""), a.Skip(1).Where(x => x is not (null or DBNull)).Select(x => Str(x!))));
        c.CreateFunction("tsql_format", (object?[] a) => Format(a));
        c.CreateFunction("tsql_isdate", (object? v) => v is string s && DateTime.TryParse(s, Inv, DateTimeStyles.None, out _) ? 1L : 0L);
        c.CreateFunction("tsql_isnumeric", (object? v) => v is long or double ? 1L : v is string s && double.TryParse(s, NumberStyles.Any, Inv, out _) ? 1L : 0L);
        c.CreateFunction("tsql_year", (object? d) => d is null or DBNull ? null : (object)(long)Date(d).Year);
        c.CreateFunction("tsql_month", (object? d) => d is null or DBNull ? null : (object)(long)Date(d).Month);
        c.CreateFunction("tsql_day", (object? d) => d is null or DBNull ? null : (object)(long)Date(d).Day);
        c.CreateFunction("tsql_eomonth", (object?[] a) => Null(a, 1) ? null : Date(a[0]!).AddMonths(a.Length > 1 ? Convert.ToInt32(a[1], Inv) : 0) is var d ? new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)).ToString("yyyy-MM-dd", Inv) : null);
        c.CreateFunction("tsql_dateadd", (string part, object? n, object? d) => n is null or DBNull || d is null or DBNull ? null : DateAdd(part, Convert.ToDouble(n, Inv), d));
        c.CreateFunction("tsql_datediff", (string part, object? a, object? b) => a is null or DBNull || b is null or DBNull ? null : (object)DateDiff(part, Date(a), Date(b)));
        c.CreateFunction("tsql_datepart", (string part, object? d) => d is null or DBNull ? null : (object)DatePart(part, Date(d)));
        c.CreateFunction("tsql_datename", (string part, object? d) => d is null or DBNull ? null : part is "month" or "mm" or "m" ? Date(d).ToString("MMMM", Inv) : part is "weekday" or "dw" ? Date(d).DayOfWeek.ToString() : DatePart(part, Date(d)).ToString(Inv));
        c.CreateFunction("tsql_floor", (object? v) => v is null or DBNull ? null : v is long ? v : Math.Floor(Convert.ToDouble(v, Inv)));
        c.CreateFunction("tsql_ceiling", (object? v) => v is null or DBNull ? null : v is long ? v : Math.Ceiling(Convert.ToDouble(v, Inv)));
        c.CreateFunction("tsql_round", (object?[] a) => Null(a, 2) ? null : Round(a));
        c.CreateFunction("tsql_power", (object? x, object? y) => x is null or DBNull || y is null or DBNull ? null : x is long && y is long ? (object)(long)Math.Pow(Convert.ToDouble(x, Inv), Convert.ToDouble(y, Inv)) : Math.Pow(Convert.ToDouble(x, Inv), Convert.ToDouble(y, Inv)));
        c.CreateFunction<object?, object?>("tsql_sqrt", (object? x) => x is null or DBNull ? null : Math.Sqrt(Convert.ToDouble(x, Inv)));
        c.CreateFunction<object?, object?>("tsql_square", (object? x) => x is null or DBNull ? null : Math.Pow(Convert.ToDouble(x, Inv), 2));
        c.CreateFunction<object?, object?>("tsql_log", (object? x) => x is null or DBNull ? null : Math.Log(Convert.ToDouble(x, Inv)));
        c.CreateFunction<object?, object?>("tsql_exp", (object? x) => x is null or DBNull ? null : Math.Exp(Convert.ToDouble(x, Inv)));
        c.CreateFunction("tsql_pi", () => Math.PI);
        c.CreateFunction("tsql_apply_groups", (long n) => n <= 1 ? 1L : throw new NotSupportedException("SQL Server stand-in: APPLY that yields several rows"));
        // The seed argument is ignored, so RAND(seed) is not repeatable here as it is in SQL
        // Server.
        c.CreateFunction("tsql_rand", (object?[] a) => Random.Shared.NextDouble());
        // With from and to of different lengths the extra characters are ignored, where SQL Server
        // raises an error. The replacements also run one after another: TRANSLATE('ab', 'ab',
        // 'bc') gives 'cc' here and 'bc' in SQL Server.
        c.CreateFunction("tsql_translate", (object? s, object? from, object? to) => s is null or DBNull ? null : Translate(Str(s), Str(from!), Str(to!)));
        c.CreateFunction("tsql_like", (object?[] a) => Null(a, 2) ? null : (object)(LikeRegex(Str(a[1]!), a.Length > 2 ? Str(a[2]!) : null).IsMatch(Str(a[0]!)) ? 1L : 0L));
        c.CreateFunction("tsql_split_json", (object? s, object? sep) => s is null or DBNull ? "[]" : JsonSerializer.Serialize(Str(s).Split(Str(sep!))));
        // Any database id argument is ignored, so this always names the session's own database,
        // where DB_NAME(id) in SQL Server names the database with that id.
        c.CreateFunction("tsql_db_name", (object?[] a) => session.Db.Catalog);
        c.CreateFunction("tsql_host_name", () => Environment.MachineName);
        // SUSER_SNAME(): this login; SUSER_SNAME(sid): the login of a sid (0x01, sa, the stand-in's own).
        c.CreateFunction("tsql_suser_sname", (object?[] a) => a.Length == 0 ? Environment.MachineName : a[0] is byte[] { Length: 1 } sid && sid[0] == 1 ? "sa" : null);
        c.CreateFunction("tsql_backup_history", () => BackupHistory());
        c.CreateFunction("tsql_serverproperty", (object? p) => Str(p!).ToUpperInvariant() switch
        {
            "PRODUCTVERSION" => "16.0.0.0",
            "MACHINENAME" or "SERVERNAME" => Environment.MachineName,
            _ => throw new NotSupportedException("SQL Server stand-in: SERVERPROPERTY('" + Str(p!) + "')")
        });
        c.CreateFunction("tsql_server_configurations", () => { lock (ConfigurationsGate) return JsonSerializer.Serialize(Configurations().Select(kv => new object[] { kv.Key, kv.Value[0], kv.Value[1] })); });
        // DB_ID: a database of the data folder numbered from 5, as a server numbers its user databases.
        c.CreateFunction("tsql_db_id", (object?[] a) =>
        {
            var name = a.Length == 0 || a[0] is null or DBNull ? session.Db.Catalog : Str(a[0]!);
            var i = Array.FindIndex(DatabaseFiles().Order(StringComparer.OrdinalIgnoreCase).ToArray(), f => Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase));
            return i < 0 ? null : (object)(long)(i + 5);
        });
        c.CreateFunction("tsql_database_files", () => JsonSerializer.Serialize(DatabaseFiles().Select(f => new[] { Path.GetFileNameWithoutExtension(f), f })));
        c.CreateFunction("tsql_file_pages", (object? catalog) => FilePages(Str(catalog!)));
        c.CreateFunction("tsql_object_id", (object?[] a) => ObjectId(session, a));
        c.CreateFunction("tsql_ident_current", (object? t) => IdentCurrent(session, Str(t!)));
    }

    private static bool Null(object?[] a, int n) => a.Take(n).Any(x => x is null or DBNull);

    public static string Str(object v) => v switch
    {
        string s => s,
        double d => d.ToString("0.############", Inv),
        byte[] b => Encoding.Unicode.GetString(b),
        _ => Convert.ToString(v, Inv) ?? ""
    };

    private static bool IsNumber(object? v) => v is long or double or int or decimal;

    private static bool TryNumber(object v, out double d, out bool integral)
    {
        integral = false;
        d = 0;
        switch (v)
        {
            case long l: d = l; integral = true; return true;
            case double x: d = x; return true;
            case string s:
                if (long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out var li)) { d = li; integral = true; return true; }
                return double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d);
            default: return false;
        }
    }

    private static bool LooksLikeDate(object v, out DateTime d)
    {
        d = default;
        return v is string s && s.Length >= 8 && s.Contains('-') && DateTime.TryParse(s, Inv, DateTimeStyles.None, out d);
    }

    private static object? Add(object? a, object? b)
    {
        if (a is null or DBNull || b is null or DBNull) return null;
        if (a is string sa && b is string sb) return sa + sb;
        if (LooksLikeDate(a, out var da) && IsNumber(b)) return da.AddDays(Convert.ToDouble(b, Inv)).ToString(DateFormat, Inv);
        if (LooksLikeDate(b, out var db) && IsNumber(a)) return db.AddDays(Convert.ToDouble(a, Inv)).ToString(DateFormat, Inv);
        return Arith(a, b, (x, y) => x + y, (x, y) => x + y);
    }

    /// <summary>
    /// A datetime plus a datetime, text or number: text is read as a datetime (empty is 1900-01-01, a time alone is
    /// that time of 1900-01-01) and added as its distance from 1900-01-01; a number adds days.
    /// </summary>
    private static object? AddDate(object? a, object? b)
    {
        if (a is null or DBNull || b is null or DBNull) return null;
        var zero = new DateTime(1900, 1, 1);
        TimeSpan Span(object v) => IsNumber(v) ? TimeSpan.FromDays(Convert.ToDouble(v, Inv))
            : Str(v).Trim() is var t && t.Length == 0 ? TimeSpan.Zero
            : TimeSpan.TryParse(t, Inv, out var time) ? time
            : DateTime.TryParse(t, Inv, DateTimeStyles.None, out var d) ? d - zero
            : throw new StandInSqlException($"Conversion failed when converting date and/or time from character string '{t}'.", 241);
        return (zero + Span(a) + Span(b)).ToString(DateFormat, Inv);
    }

    private static object? Sub(object? a, object? b)
    {
        if (a is null or DBNull || b is null or DBNull) return null;
        if (LooksLikeDate(a, out var da) && IsNumber(b)) return da.AddDays(-Convert.ToDouble(b, Inv)).ToString(DateFormat, Inv);
        return Arith(a, b, (x, y) => x - y, (x, y) => x - y);
    }

    private static object? Div(object? a, object? b)
    {
        if (a is null or DBNull || b is null or DBNull) return null;
        if (!TryNumber(a, out var x, out var ia) || !TryNumber(b, out var y, out var ib))
            throw new StandInSqlException("Error converting data type to numeric.", 8114);
        if (y == 0) throw new StandInSqlException("Divide by zero error encountered.", 8134);
        if (ia && ib) return (long)x / (long)y;
        return x / y;
    }

    private static object Arith(object a, object b, Func<long, long, long> il, Func<double, double, double> dl)
    {
        if (!TryNumber(a, out var x, out var ia) || !TryNumber(b, out var y, out var ib))
            throw new StandInSqlException($"Conversion failed when converting the value '{Str(a is string ? a : b)}' to a number.", 245);
        if (ia && ib) return il((long)x, (long)y);
        return dl(x, y);
    }

    private static object? Stuff(object? s, object? start, object? len, object? ins)
    {
        if (s is null or DBNull || start is null or DBNull || len is null or DBNull) return null;
        var t = Str(s);
        var st = Convert.ToInt32(start, Inv);
        var ln = Convert.ToInt32(len, Inv);
        if (st < 1 || st > t.Length || ln < 0) return null;
        var end = Math.Min(t.Length, st - 1 + ln);
        return t[..(st - 1)] + (ins is null or DBNull ? "" : Str(ins)) + t[end..];
    }

    private static object? Substring(object? s, object? start, object? len)
    {
        if (s is null or DBNull || start is null or DBNull || len is null or DBNull) return null;
        var t = Str(s);
        var st = Convert.ToInt64(start, Inv);
        var ln = Convert.ToInt64(len, Inv);
        if (ln < 0) throw new StandInSqlException("Invalid length parameter passed to the substring function.", 537);
        var from = Math.Max(1, st);
        var to = Math.Min(t.Length + 1, st + ln);
        return to <= from ? "" : t.Substring((int)from - 1, (int)(to - from));
    }

    private static object? Round(object?[] a)
    {
        var digits = Convert.ToInt32(a[1], Inv);
        var truncate = a.Length > 2 && a[2] is not (null or DBNull) && Convert.ToInt64(a[2], Inv) != 0;
        if (a[0] is long l)
        {
            if (digits >= 0) return l;
            var p = (long)Math.Pow(10, -digits);
            return truncate ? l / p * p : (long)Math.Round((double)l / p, MidpointRounding.AwayFromZero) * p;
        }
        var v = Convert.ToDecimal(Convert.ToDouble(a[0], Inv));
        if (digits >= 0)
            return (double)(truncate ? Math.Truncate(v * Pow10(digits)) / Pow10(digits) : Math.Round(v, Math.Min(digits, 28), MidpointRounding.AwayFromZero));
        var q = Pow10(-digits);
        return (double)((truncate ? Math.Truncate(v / q) : Math.Round(v / q, MidpointRounding.AwayFromZero)) * q);
    }

    private static decimal Pow10(int n) => (decimal)Math.Pow(10, n);

    private static string Translate(string s, string from, string to)
    {
        var sb = new StringBuilder(s);
        for (var i = 0; i < from.Length && i < to.Length; i++) sb.Replace(from[i], to[i]);
        return sb.ToString();
    }

    private static object? Format(object?[] a)
    {
        if (Null(a, 2)) return null;
        var culture = a.Length > 2 && a[2] is string cn ? CultureInfo.GetCultureInfo(cn) : Inv;
        var fmt = Str(a[1]!);
        var v = a[0]!;
        if (v is long l) return l.ToString(fmt, culture);
        if (v is double d) return ((decimal)d).ToString(fmt, culture);
        if (v is string s && DateTime.TryParse(s, Inv, DateTimeStyles.None, out var dt)) return dt.ToString(fmt, culture);
        return Str(v);
    }

    // ---------- dates ----------

    public static DateTime Date(object v) => v switch
    {
        DateTime d => d,
        long l => new DateTime(1900, 1, 1).AddDays(l),
        double x => new DateTime(1900, 1, 1).AddDays(x),
        // A time alone is a time of the server's day zero, 1900-01-01.
        string s when s.Contains(':') && !s.Contains('-') && !s.Contains('/') && TimeSpan.TryParse(s, Inv, out var t) => new DateTime(1900, 1, 1).Add(t),
        string s when DateTime.TryParse(s, Inv, DateTimeStyles.None, out var d) => d,
        string s when DateTime.TryParseExact(s, new[] { "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss" }, Inv, DateTimeStyles.None, out var d) => d,
        _ => throw new StandInSqlException($"Conversion failed when converting date and/or time from character string '{v}'.", 241)
    };

    private static string Part(string part) => part switch
    {
        "yy" or "yyyy" or "year" => "year",
        "qq" or "q" or "quarter" => "quarter",
        "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear",
        "dd" or "d" or "day" => "day",
        "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday",
        "hh" or "hour" => "hour",
        "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second",
        "ms" or "millisecond" => "millisecond",
        _ => throw new StandInSqlException($"'{part}' is not a recognized datepart option.", 155)
    };

    private static object DateAdd(string part, double n, object d)
    {
        var date = Date(d);
        var dateOnly = d is string s && s.Length == 10;
        var k = (int)n;
        date = Part(part) switch
        {
            "year" => date.AddYears(k),
            "quarter" => date.AddMonths(3 * k),
            "month" => date.AddMonths(k),
            "dayofyear" or "day" or "weekday" => date.AddDays(k),
            "week" => date.AddDays(7 * k),
            "hour" => date.AddHours(k),
            "minute" => date.AddMinutes(k),
            "second" => date.AddSeconds(k),
            _ => date.AddMilliseconds(k)
        };
        return date.ToString(dateOnly ? "yyyy-MM-dd" : DateFormat, Inv);
    }

    private static long DateDiff(string part, DateTime a, DateTime b) => Part(part) switch
    {
        "year" => b.Year - a.Year,
        "quarter" => (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3,
        "month" => (b.Year - a.Year) * 12 + b.Month - a.Month,
        "dayofyear" or "day" or "weekday" => (long)(b.Date - a.Date).TotalDays,
        "week" => (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7),
        "hour" => (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours,
        "minute" => (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes,
        "second" => (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds,
        _ => (long)(b - a).TotalMilliseconds
    };

    private static DateTime Trunc(DateTime d, long ticks) => new(d.Ticks - d.Ticks % ticks);

    private static long DatePart(string part, DateTime d) => Part(part) switch
    {
        "year" => d.Year,
        "quarter" => (d.Month - 1) / 3 + 1,
        "month" => d.Month,
        "dayofyear" => d.DayOfYear,
        "day" => d.Day,
        "week" => Inv.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday),
        "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour,
        "minute" => d.Minute,
        "second" => d.Second,
        _ => d.Millisecond
    };

    // ---------- CAST / CONVERT ----------

    public static object? Cast(object value, string type, int? style, bool isTry)
    {
        try { return CastCore(value, type.ToUpperInvariant(), style); }
        catch (Exception) when (isTry) { return null; }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or StandInSqlException)
        {
            throw new StandInSqlException($"Conversion failed when converting the value '{Str(value)}' to data type {type}.", 245);
        }
    }

    private static object? CastCore(object value, string type, int? style)
    {
        if (value is DBNull) return null;
        var paren = type.IndexOf('(');
        var baseType = paren < 0 ? type : type[..paren];
        var args = paren < 0 ? Array.Empty<string>() : type[(paren + 1)..^1].Split(',');
        switch (baseType)
        {
            case "INT" or "BIGINT" or "SMALLINT" or "TINYINT":
                // No range check is made for the type, so CAST(300 AS TINYINT) gives 300 here,
                // where SQL Server raises an arithmetic overflow error.
                return value switch
                {
                    long l => l,
                    int i => (long)i,
                    bool b => b ? 1L : 0L,
                    double d => (long)Math.Truncate(d),
                    decimal m => (long)Math.Truncate(m),
                    DateTime dt => (long)(dt - new DateTime(1900, 1, 1)).TotalDays,
                    _ => long.Parse(Str(value).Trim(), NumberStyles.AllowLeadingSign, Inv)
                };
            case "BIT":
                return value switch
                {
                    long l => l != 0 ? 1L : 0L,
                    bool b => b ? 1L : 0L,
                    double d => d != 0 ? 1L : 0L,
                    string s when s.Equals("true", StringComparison.OrdinalIgnoreCase) => 1L,
                    string s when s.Equals("false", StringComparison.OrdinalIgnoreCase) => 0L,
                    _ => long.Parse(Str(value).Trim(), Inv) != 0 ? 1L : 0L
                };
            case "DECIMAL" or "NUMERIC" or "MONEY" or "SMALLMONEY":
                {
                    // The precision argument is never checked, so a value too wide for DECIMAL(p,
                    // s) is kept here, where SQL Server raises an overflow error.
                    var scale = baseType is "MONEY" or "SMALLMONEY" ? 4 : args.Length > 1 ? int.Parse(args[1], Inv) : 0;
                    var d = value is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, Inv) : Convert.ToDecimal(value, Inv);
                    d = Math.Round(d, scale, MidpointRounding.AwayFromZero);
                    return scale == 0 && d >= long.MinValue && d <= long.MaxValue ? (object)(long)d : (double)d;
                }
            case "FLOAT" or "REAL":
                return value is string fs ? double.Parse(fs.Trim(), NumberStyles.Float, Inv) : Convert.ToDouble(value, Inv);
            case "DATE":
                return Date(value).ToString("yyyy-MM-dd", Inv);
            case "DATETIME" or "DATETIME2" or "SMALLDATETIME" or "DATETIMEOFFSET":
                return Date(value).ToString(DateFormat, Inv);
            case "TIME":
                return value is string ts && TimeSpan.TryParse(ts, Inv, out var span) ? span.ToString(@"hh\:mm\:ss", Inv) : Date(value).ToString("HH:mm:ss", Inv);
            case "UNIQUEIDENTIFIER":
                return Guid.Parse(Str(value)).ToString().ToUpperInvariant();
            case "CHAR" or "VARCHAR" or "NCHAR" or "NVARCHAR" or "TEXT" or "NTEXT" or "SYSNAME" or "XML":
                {
                    string s;
                    if (style != null && value is string ds && LooksLikeDate(ds, out var date)) s = DateStyle(date, style.Value);
                    else if (value is DateTime dt) s = style != null ? DateStyle(dt, style.Value) : dt.ToString(DateFormat, Inv);
                    else if (value is bool b) s = b ? "1" : "0";
                    else s = Str(value);
                    // A CHAR or NCHAR result is not padded with spaces to its length as in SQL
                    // Server: CAST('a' AS CHAR(3)) gives 'a' here and 'a  ' there.
                    var len = args.Length > 0 && args[0] != "MAX" ? int.Parse(args[0], Inv) : paren < 0 ? 30 : int.MaxValue;
                    return s.Length > len ? s[..len] : s;
                }
            case "VARBINARY" or "BINARY" or "IMAGE":
                // Text always becomes UTF-16 bytes, where SQL Server converts a varchar to one
                // byte a character.
                return value is byte[] ? value : Encoding.Unicode.GetBytes(Str(value));
            default:
                throw new StandInSqlException("Type " + type + " is not a defined system type.", 243);
        }
    }

    /// <summary>
    /// A style not listed here falls to the default format instead of the error SQL Server raises.
    /// That format also pads the day with a zero ('Jan 01'), where SQL Server pads it with a space
    /// ('Jan  1').
    /// </summary>
    private static string DateStyle(DateTime d, int style) => style switch
    {
        1 => d.ToString("MM/dd/yy", Inv),
        101 => d.ToString("MM/dd/yyyy", Inv),
        3 => d.ToString("dd/MM/yy", Inv),
        103 => d.ToString("dd/MM/yyyy", Inv),
        11 => d.ToString("yy/MM/dd", Inv),
        111 => d.ToString("yyyy/MM/dd", Inv),
        12 => d.ToString("yyMMdd", Inv),
        112 => d.ToString("yyyyMMdd", Inv),
        8 or 108 => d.ToString("HH:mm:ss", Inv),
        14 or 114 => d.ToString("HH:mm:ss:fff", Inv),
        20 or 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv),
        21 or 121 => d.ToString(DateFormat, Inv),
        23 => d.ToString("yyyy-MM-dd", Inv),
        126 or 127 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
        _ => d.ToString("MMM dd yyyy h:mmtt", Inv)
    };

    // ---------- LIKE ----------

    private static readonly Dictionary<string, Regex> LikeCache = new();

    private static Regex LikeRegex(string pattern, string? escape)
    {
        var key = pattern + "\u0001" + escape;
        lock (LikeCache)
            if (LikeCache.TryGetValue(key, out var cached)) return cached;
        var sb = new StringBuilder("^");
        for (var i = 0; i < pattern.Length; i++)
        {
            var ch = pattern[i];
            if (escape != null && escape.Length > 0 && ch == escape[0] && i + 1 < pattern.Length) { sb.Append(Regex.Escape(pattern[++i].ToString())); continue; }
            switch (ch)
            {
                case '%': sb.Append(".*"); break;
                case '_': sb.Append('.'); break;
                case '[':
                    var end = pattern.IndexOf(']', i + 1);
                    if (end < 0) { sb.Append("\\["); break; }
                    var set = pattern[(i + 1)..end];
                    sb.Append('[').Append(set.StartsWith('^') ? "^" + Regex.Escape(set[1..]).Replace("\\-", "-") : Regex.Escape(set).Replace("\\-", "-")).Append(']');
                    i = end;
                    break;
                default: sb.Append(Regex.Escape(ch.ToString())); break;
            }
        }
        // Trailing spaces don't count in SQL Server's compare.
        sb.Append(" *$");
        var r = new Regex(sb.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        lock (LikeCache) LikeCache[key] = r;
        return r;
    }

    // ---------- catalog ----------

    private static object? ObjectId(Session s, object?[] a)
    {
        // Only the name is read: a second argument giving the object type is ignored, where
        // OBJECT_ID in SQL Server returns NULL when the type doesn't match.
        if (a.Length == 0 || a[0] is null or DBNull) return null;
        var name = Str(a[0]!);
        var temp = name.StartsWith("tempdb", StringComparison.OrdinalIgnoreCase);
        name = name.Split('.')[^1].Trim('[', ']');
        using var cmd = s.Conn.CreateCommand();
        cmd.Transaction = s.Tx;
        cmd.CommandText = temp || name.StartsWith('#')
            ? "SELECT rowid FROM sqlite_temp_master WHERE name = @n COLLATE NOCASE"
            : "SELECT rowid FROM sqlite_master WHERE name = @n COLLATE NOCASE UNION ALL SELECT -rowid FROM __routines WHERE name = @n COLLATE NOCASE";
        cmd.Parameters.AddWithValue("@n", name);
        return cmd.ExecuteScalar() ?? DBNull.Value;
    }

    private static object? IdentCurrent(Session s, string table)
    {
        using var cmd = s.Conn.CreateCommand();
        cmd.Transaction = s.Tx;
        cmd.CommandText = "SELECT seq FROM sqlite_sequence WHERE name = @n COLLATE NOCASE";
        cmd.Parameters.AddWithValue("@n", table.Split('.')[^1].Trim('[', ']'));
        return cmd.ExecuteScalar() ?? DBNull.Value;
    }

    // ---------- values in and out ----------

    public static object ToSqlite(object? v) => v switch
    {
        null or DBNull => DBNull.Value,
        bool b => b ? 1L : 0L,
        DateTime d => d.ToString(DateFormat, Inv),
        DateTimeOffset o => o.DateTime.ToString(DateFormat, Inv),
        DateOnly d => d.ToString("yyyy-MM-dd", Inv),
        TimeSpan t => t.ToString(@"hh\:mm\:ss", Inv),
        TimeOnly t => t.ToString("HH:mm:ss", Inv),
        decimal m => decimal.Truncate(m) == m && m >= long.MinValue && m <= long.MaxValue ? (long)m : (double)m,
        float f => (double)f,
        Guid g => g.ToString().ToUpperInvariant(),
        char ch => ch.ToString(),
        Enum e => Convert.ToInt64(e, Inv),
        int or long or short or byte or sbyte or ushort or uint or double or string or byte[] => v,
        ulong u => (long)u,
        _ => Str(v)
    };

    private static Type? Declared(string decl)
    {
        var t = decl.ToUpperInvariant();
        var p = t.IndexOf('(');
        if (p >= 0) t = t[..p];
        return t.Trim() switch
        {
            "BIT" => typeof(bool),
            "TINYINT" => typeof(byte),
            "SMALLINT" => typeof(short),
            "INT" => typeof(int),
            "BIGINT" => typeof(long),
            "DECIMAL" or "NUMERIC" or "MONEY" or "SMALLMONEY" => typeof(decimal),
            "FLOAT" => typeof(double),
            "DATETIME" or "DATETIME2" or "SMALLDATETIME" or "DATE" => typeof(DateTime),
            "UNIQUEIDENTIFIER" => typeof(Guid),
            "CHAR" or "VARCHAR" or "NCHAR" or "NVARCHAR" or "NTEXT" or "SYSNAME" or "XML" or "TIME" => typeof(string),
            "VARBINARY" or "BINARY" or "IMAGE" => typeof(byte[]),
            _ => null
        };
    }

    private static object ToClr(object v, Type t)
    {
        if (v is DBNull) return v;
        if (t == typeof(bool)) return v is string s ? s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToDouble(v, Inv) != 0;
        if (t == typeof(DateTime)) return v is string ds ? DateTime.Parse(ds, Inv) : Date(v);
        if (t == typeof(Guid)) return Guid.Parse(Str(v));
        if (t == typeof(string)) return Str(v);
        if (t == typeof(byte[])) return v is byte[] ? v : Encoding.Unicode.GetBytes(Str(v));
        if (t == typeof(decimal)) return v is double d ? (decimal)d : Convert.ToDecimal(v, Inv);
        if ((t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)) && v is double x) return Convert.ChangeType(Math.Truncate(x), t, Inv);
        return Convert.ChangeType(v, t, Inv);
    }

    public static ResultTable ReadTable(SqliteDataReader r)
    {
        var n = r.FieldCount;
        var table = new ResultTable { Names = new string[n], Types = new Type[n], TypeNames = new string[n] };
        var decl = new string[n];
        for (var i = 0; i < n; i++)
        {
            table.Names[i] = r.GetName(i);
            try { decl[i] = r.GetDataTypeName(i); } catch (Exception) { decl[i] = ""; }
        }
        while (r.Read())
        {
            var row = new object[n];
            for (var i = 0; i < n; i++) row[i] = r.GetValue(i);
            table.Rows.Add(row);
        }
        for (var i = 0; i < n; i++)
        {
            var declared = Declared(decl[i]);
            Type type;
            if (declared != null && table.Rows.All(row => Converts(row[i], declared))) type = declared;
            else
            {
                var values = table.Rows.Select(row => row[i]).Where(v => v is not DBNull).ToList();
                type = values.Count == 0 ? typeof(string)
                    // SQL Server's COUNT(*), int literals and arithmetic on them give int.
                    : values.All(v => v is long l && l is >= int.MinValue and <= int.MaxValue) ? typeof(int)
                    : values.All(v => v is long) ? typeof(long)
                    : values.All(v => v is long or double) ? typeof(double)
                    : values.All(v => v is byte[]) ? typeof(byte[]) : typeof(string);
            }
            table.Types[i] = type;
            table.TypeNames[i] = decl[i];
            foreach (var row in table.Rows) row[i] = ToClr(row[i], type);
        }
        return table;
    }

    private static bool Converts(object v, Type t)
    {
        try { ToClr(v, t); return true; }
        catch (Exception) { return false; }
    }
}
