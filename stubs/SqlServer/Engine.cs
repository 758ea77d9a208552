// Part of the SQL Server stand-in: one Engine per client session, all on one shared SQLite connection (one request
// at a time), so that a session may write while another holds a transaction, as SQL Server's row locks allow. Runs
// the rewritten statements, returns typed result sets, and gives SQLite the T-SQL functions, collation and
// conversions it lacks.
// Values written to datetime/bit/number columns are converted by triggers as SQL Server converts them; dates are
// stored as 'yyyy-MM-dd HH:mm:ss.fff'.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

sealed record ColInfo(string Name, TType T, bool Identity);

sealed class Engine : IDisposable
{
    /// <summary>Chinese_PRC_CI_AS, the collation the database reports.</summary>
    public static readonly DateTime Epoch = new(1900, 1, 1);
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    const string CollationName = "Chinese_PRC_CI_AS";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly Regex StoredDate = new(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}$");
    static readonly object Gate = new();
    static SqliteConnection conn;
    static sqlite3 db;
    static Engine running;
    static int lastId;
    static readonly List<Engine> open = new();
    static Dictionary<string, List<ColInfo>> tables = new(StringComparer.OrdinalIgnoreCase);
    static Dictionary<string, TType> colTypes = new(StringComparer.OrdinalIgnoreCase);

    readonly int id = Interlocked.Increment(ref lastId);
    int tranCount;
    bool fmtOnly;
    string bulkTable;

    public static void Init(string path, string schema)
    {
        bool fresh = !File.Exists(path);
        if (fresh && (schema == null || !File.Exists(schema))) throw new FileNotFoundException("schema script not found: " + schema);
        Open(path);
        var e = new Engine();
        if (fresh)
        {
            try { e.Exec("PRAGMA journal_mode=WAL"); e.LoadSchema(File.ReadAllText(schema)); }
            catch { conn.Dispose(); SqliteConnection.ClearAllPools(); File.Delete(path); throw; }
        }
        e.ReadSchema();
    }

    /// <summary>Set by the session: true when the client has sent something (an attention) while a statement runs.</summary>
    public Func<bool> Cancelled = () => false;

    static void Open(string path)
    {
        conn = new SqliteConnection($"Data Source={path};Pooling=False");
        conn.Open();
        db = conn.Handle;
        // Compares ordinally, ignoring case, so full-width and half-width forms differ and Chinese
        // text sorts by code point. Chinese_PRC_CI_AS is width-insensitive and sorts Chinese by
        // pinyin, so ORDER BY and comparisons on such text can differ from SQL Server.
        conn.CreateCollation("TSQL", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
        conn.CreateFunction("getdate", () => Stored(DateTime.Now), false);
        conn.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        conn.CreateFunction("tsql_convert", (string type, object v) => ConvertTo(type, N(v), null), true);
        conn.CreateFunction("tsql_convert", (string type, object v, object style) => ConvertTo(type, N(v), N(style)), true);
        conn.CreateFunction("tsql_coerce", (string kind, object v) => ConvertTo(kind, N(v), null), true);
        conn.CreateFunction("tsql_len", (object v) => N(v) == null ? null : (object)(long)Str(v).TrimEnd(' ').Length, true);
        conn.CreateFunction("tsql_charindex", (object f, object s) => CharIndex(N(f), N(s), 1L), true);
        conn.CreateFunction("tsql_charindex", (object f, object s, object st) => CharIndex(N(f), N(s), N(st)), true);
        conn.CreateFunction("tsql_patindex", (object p, object s) => PatIndex(N(p), N(s)), true);
        conn.CreateFunction("tsql_datediff", (string part, object a, object b) => N(a) == null || N(b) == null ? null : (object)DateDiff(part, ToDate(a), ToDate(b)), true);
        conn.CreateFunction("tsql_datepart", (string part, object d) => N(d) == null ? null : (object)(long)DatePart(part, ToDate(d)), true);
        conn.CreateFunction("tsql_datename", (string part, object d) => N(d) == null ? null : DateName(part, ToDate(d)), true);
        conn.CreateFunction("tsql_dateadd", (string part, object n, object d) => N(n) == null || N(d) == null ? null : Stored(DateAdd(part, System.Convert.ToInt32(n, Inv), ToDate(d))), true);
        raw.sqlite3_exec(db, "PRAGMA busy_timeout=10000");
        raw.sqlite3_progress_handler(db, 50000, _ => running?.Cancelled() == true ? 1 : 0, null);
    }

    public void Dispose()
    {
        if (tranCount > 0) try { Rollback(); } catch (SqlError) { }
    }

    // ---------------------------------------------------------------- schema

    void LoadSchema(string script)
    {
        var sink = new Reply();
        foreach (var chunk in Regex.Split(script, @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            foreach (var st in Tsql.Split(Tsql.Lex(chunk)))
            {
                try { Statement(st, new(StringComparer.OrdinalIgnoreCase), sink, null, 0xFD, false); }
                catch (SqlError e) { throw new SqlError(e.Number, e.Message + " in: " + string.Join(" ", st.Take(12).Select(x => x.S))); }
            }
    }

    void CreateTable(List<Tok> st)
    {
        var def = Tsql.CreateTable(st, NewRewriter(null));
        Exec(def.Sql);
        string q = Tsql.Quote(def.Name);
        var sets = def.Coerce.Select(c => $"{Tsql.Quote(c.Col)} = tsql_coerce('{c.Kind}', {Tsql.Quote(c.Col)})").ToList();
        if (sets.Count > 0)
            Exec($"CREATE TRIGGER {Tsql.Quote("tsql_upd_" + def.Name)} AFTER UPDATE OF {string.Join(", ", def.Coerce.Select(c => Tsql.Quote(c.Col)))} ON {q} "
                + $"BEGIN UPDATE {q} SET {string.Join(", ", sets)} WHERE rowid = NEW.rowid; END");
        if (def.Identity is var (col, seed, inc))
            sets.Add($"{Tsql.Quote(col)} = ifnull({Tsql.Quote(col)}, (SELECT ifnull(max({Tsql.Quote(col)}), {seed - inc}) + {inc} FROM {q}))");
        if (sets.Count > 0)
            Exec($"CREATE TRIGGER {Tsql.Quote("tsql_ins_" + def.Name)} AFTER INSERT ON {q} BEGIN UPDATE {q} SET {string.Join(", ", sets)} WHERE rowid = NEW.rowid; END");
    }

    /// <summary>Reads the tables' columns back (types for result sets and for the rewriter's guesses).</summary>
    void ReadSchema()
    {
        var t = new Dictionary<string, List<ColInfo>>(StringComparer.OrdinalIgnoreCase);
        var names = Query("SELECT name, sql FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'");
        foreach (var row in names)
        {
            string name = (string)row[0], sql = (string)row[1];
            t[name] = Query($"PRAGMA table_info({Tsql.Quote(name)})").Select(c =>
            {
                string decl = (string)c[2];
                bool ident = decl.Contains("identity", StringComparison.OrdinalIgnoreCase)
                    || ((long)c[5] == 1 && decl.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) && sql.Contains("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase));
                return new ColInfo((string)c[1], TType.FromDecl(decl) ?? TType.Text, ident);
            }).ToList();
        }
        var ct = new Dictionary<string, TType>(StringComparer.OrdinalIgnoreCase);
        foreach (var c in t.Values.SelectMany(x => x))
            ct[c.Name] = !ct.TryGetValue(c.Name, out var old) ? c.T : old == null || old.Kind != c.T.Kind ? null : old;
        tables = t; colTypes = ct;
    }

    List<object[]> Query(string sql)
    {
        var stmt = Prepare(sql); var rows = new List<object[]>();
        try { while (Step(stmt)) rows.Add(ReadRow(stmt, raw.sqlite3_column_count(stmt))); }
        finally { raw.sqlite3_finalize(stmt); }
        return rows;
    }

    Rewriter NewRewriter(Dictionary<string, Param> prms) =>
        new(n => colTypes.GetValueOrDefault(n), n => prms != null && prms.TryGetValue(n, out var p) ? p.Type : null, tranCount);

    // ---------------------------------------------------------------- requests

    /// <summary>Runs a SQL batch (prms == null) or the statement text of an sp_executesql call.</summary>
    public void Batch(string sql, Dictionary<string, Param> prms, Reply r, Session s)
    {
        bool rpc = prms != null;
        var stmts = Tsql.Split(Tsql.Lex(sql));
        lock (Gate)
        try
        {
            running = this;
            for (int k = 0; k < stmts.Count; k++)
                Statement(stmts[k], prms ?? new(StringComparer.OrdinalIgnoreCase), r, s, rpc ? 0xFF : 0xFD, rpc || k < stmts.Count - 1);
            if (rpc) { r.B(0x79); r.I32(0); r.Done(0xFE, 0, 0, 0); }
            else if (stmts.Count == 0) r.Done(0xFD, 0, 0, 0);
        }
        catch (SqlError e) when (e.Number != 0)
        {
            Console.Error.WriteLine($"Msg {e.Number}: {e.Message} | {sql.ReplaceLineEndings(" ")}");
            r.Error(e.Number, e.Message); r.Done(rpc ? 0xFE : 0xFD, 0x02, 0, 0);
        }
    }

    void Statement(List<Tok> st, Dictionary<string, Param> prms, Reply r, Session s, int doneToken, bool more)
    {
        int flags = more ? 1 : 0;
        switch (st[0].L)
        {
            case "set":
                // Every SET except FMTONLY is acknowledged and ignored here, while SQL Server
                // applies it. SET DATEFIRST, for example, has no effect, and weekday parts always
                // count Sunday as 1.
                if (st.Count > 2 && st[1].Is("fmtonly")) fmtOnly = st[2].Is("on");
                r.Done(doneToken, flags, 0, 0); return;
            case "use": case "print":
                r.Done(doneToken, flags, 0, 0); return;
            case "begin": case "commit": case "rollback":
                if (s == null) throw new SqlError(50000, "Transactions are not allowed here.");
                s.TextTransaction(st[0].L, r); r.Done(doneToken, flags, 0, 0); return;
            case "exec": case "execute":
                var proc = st.FirstOrDefault(x => x.K == TK.Word && x.L.StartsWith("sp_tablecollations"));
                var arg = st.FirstOrDefault(x => x.K == TK.Str);
                // Only sp_tablecollations is answered; any other procedure gives error 2812 here,
                // where SQL Server would run it.
                if (proc.S == null || arg.S == null) throw new SqlError(2812, $"Could not find stored procedure '{string.Concat(st.Skip(1).Take(4).Select(x => x.S))}'.");
                TableCollations(arg.S.Split('.')[^1].Trim('[', ']', '"'), r, doneToken, flags); return;
            case "insert" when st.Count > 2 && st[1].Is("bulk"):
                int i = 2; bulkTable = Tsql.LastName(st, ref i);
                if (!tables.ContainsKey(bulkTable)) throw new SqlError(208, $"Invalid object name '{bulkTable}'.");
                r.Done(doneToken, flags, 0, 0); return;
            case "create" when st.Count > 1 && st[1].Is("table"):
                CreateTable(st); ReadSchema(); r.Done(doneToken, flags, 0, 0); return;
            case "create" when st.Any(x => x.Is("index")):
                Exec(Tsql.CreateIndex(st)); r.Done(doneToken, flags, 0, 0); return;
        }
        var rw = NewRewriter(prms).Rewrite(st);
        string verb = st[0].L;
        int cmd = verb switch { "select" or "with" => 0xC1, "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 };
        var stmt = Prepare(rw.Sql);
        try
        {
            Bind(stmt, prms);
            int n = raw.sqlite3_column_count(stmt);
            if (n == 0)
            {
                if (!fmtOnly) while (Step(stmt)) { }
                if (verb is "drop" or "alter") ReadSchema();
                bool counted = cmd != 0 && !fmtOnly;
                r.Done(doneToken, flags | (counted ? 0x10 : 0), cmd, counted ? raw.sqlite3_changes(db) : 0);
                return;
            }
            var rows = new List<object[]>();
            if (!fmtOnly) while (Step(stmt)) rows.Add(ReadRow(stmt, n));
            WriteResult(r, Describe(stmt, n, rw.Select, rows), rows);
            r.Done(doneToken, flags | 0x10, 0xC1, rows.Count);
        }
        finally { raw.sqlite3_finalize(stmt); }
    }

    /// <summary>A result set's COLMETADATA and ROW tokens (the values already converted, see ToClr).</summary>
    static void WriteResult(Reply r, ColInfo[] cols, IEnumerable<object[]> rows)
    {
        r.B(0x81); r.U16(cols.Length);
        foreach (var c in cols)
        {
            r.I32(0); r.U16(0x01 | 0x08 | (c.Identity ? 0x10 : 0)); c.T.WriteInfo(r); r.BVar(c.Name);
        }
        foreach (var row in rows)
        {
            r.B(0xD1);
            for (int k = 0; k < cols.Length; k++) cols[k].T.WriteValue(r, row[k]);
        }
    }

    /// <summary>Names and types of the result columns; converts the row values in place to the chosen CLR types.</summary>
    ColInfo[] Describe(sqlite3_stmt stmt, int n, List<SelItem> sel, List<object[]> rows)
    {
        var cols = new ColInfo[n];
        int firstStar = sel?.FindIndex(x => x.Star) ?? -1, lastStar = sel?.FindLastIndex(x => x.Star) ?? -1;
        for (int i = 0; i < n; i++)
        {
            SelItem si = null;
            if (sel != null && firstStar < 0 && sel.Count == n) si = sel[i];
            else if (sel != null && firstStar >= 0)
            {
                int trail = sel.Count - lastStar - 1;
                if (i < firstStar) si = sel[i]; else if (i >= n - trail) si = sel[sel.Count - (n - i)];
            }
            string name = si?.Name ?? raw.sqlite3_column_name(stmt, i).utf8_to_string();
            string table = raw.sqlite3_column_table_name(stmt, i).utf8_to_string(), origin = raw.sqlite3_column_origin_name(stmt, i).utf8_to_string();
            var info = table != null && origin != null && tables.TryGetValue(table, out var tc) ? tc.FirstOrDefault(c => c.Name.Equals(origin, StringComparison.OrdinalIgnoreCase)) : null;
            var t = TType.FromDecl(raw.sqlite3_column_decltype(stmt, i).utf8_to_string()) ?? si?.T;
            var values = rows.Select(row => row[i]);
            if (t == null || !values.All(v => Fits(v, t))) t = Infer(values);
            if (t.Kind == K.Int && t.Len == 4 && values.Any(v => v != null && System.Convert.ToInt64(ToClr(v, t)) is > int.MaxValue or < int.MinValue)) t = TType.BigInt;
            if (t.Kind == K.Text && rows.Count > 0)
            {
                int max = Math.Max(1, values.Max(v => v == null ? 0 : Str(v).Length));
                t = t with { Len = t.Len < 0 || max > 4000 ? -1 : Math.Max(max, t.Len == 4000 ? 1 : t.Len) };
            }
            if (t.Kind == K.Decimal && t.Scale < 0)
                t = t with { Scale = Math.Min(10, values.Where(v => v != null).Select(v => (decimal.GetBits((decimal)ToClr(v, t))[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max()) };
            foreach (var row in rows) row[i] = ToClr(row[i], t);
            cols[i] = new ColInfo(name, t, info?.Identity == true);
        }
        return cols;
    }

    static bool Fits(object v, TType t)
    {
        try { ToClr(v, t); return true; } catch (Exception) { return false; }
    }

    static TType Infer(IEnumerable<object> values)
    {
        var vs = values.Where(v => v != null).ToList();
        if (vs.Count == 0) return TType.Int;
        if (vs.All(v => v is long)) return TType.Int;
        if (vs.All(v => v is long or double)) return TType.Float;
        if (vs.All(v => v is string s && StoredDate.IsMatch(s))) return TType.DateTime;
        if (vs.All(v => v is byte[])) return TType.Binary;
        return TType.Text;
    }

    // ---------------------------------------------------------------- bulk load and its metadata

    void TableCollations(string table, Reply r, int doneToken, int flags)
    {
        if (!tables.TryGetValue(table, out var cols)) throw new SqlError(208, $"Invalid object name '{table}'.");
        var meta = new[] { new ColInfo("colid", TType.Int, false), new ColInfo("name", new TType(K.Text, 128), false),
            new ColInfo("tds_collation", new TType(K.Binary, 5), false), new ColInfo("collation_name", new TType(K.Text, 128), false) };
        WriteResult(r, meta, cols.Select((c, i) => new object[] { (long)(i + 1), c.Name, c.T.IsText ? Collation : null, c.T.IsText ? CollationName : null }));
        r.Done(doneToken, flags | 0x10, 0xC1, cols.Count);
    }

    /// <summary>The BulkLoadBCP message that follows "insert bulk": COLMETADATA, ROW tokens, DONE.</summary>
    public void BulkLoad(Rd rd, Reply r)
    {
        lock (Gate) { running = this; BulkRows(rd, r); }
    }

    void BulkRows(Rd rd, Reply r)
    {
        if (bulkTable == null) throw new SqlError(4860, "Bulk load data was sent without an 'insert bulk' statement.");
        if (rd.B() != 0x81) throw new SqlError(4804, "Bulk load data does not start with column metadata.");
        int n = rd.U16(); var cols = new List<(string, TypeInfo)>();
        for (int i = 0; i < n; i++)
        {
            rd.I32(); rd.U16(); var ti = TdsType.ReadInfo(rd);
            if (ti.Long) rd.Uni(rd.U16());
            cols.Add((rd.BVar(), ti));
        }
        var sql = $"INSERT INTO {Tsql.Quote(bulkTable)} ({string.Join(", ", cols.Select(c => Tsql.Quote(c.Item1)))}) VALUES ({string.Join(", ", cols.Select((_, i) => "?" + (i + 1)))})";
        bulkTable = null;
        var stmt = Prepare(sql); int rows = 0;
        try
        {
            while (!rd.End && rd.B() == 0xD1)
            {
                for (int i = 0; i < n; i++) BindValue(stmt, i + 1, TdsType.ReadValue(rd, cols[i].Item2));
                while (Step(stmt)) { }
                raw.sqlite3_reset(stmt); rows++;
            }
        }
        finally { raw.sqlite3_finalize(stmt); }
        r.Done(0xFD, 0x10, 0, rows);
    }

    // ---------------------------------------------------------------- transactions

    // A session's transaction is the savepoint s<id> in the shared connection's stack (open: outermost first). Not
    // isolated: sessions see each other's uncommitted rows, and ending a savepoint (RELEASE, ROLLBACK TO) also commits
    // or undoes what was done after it was begun, other sessions' work included (the outermost RELEASE commits it
    // all); the other sessions' savepoints that it ends are begun again, so their later work stays their own.

    public void Begin()
    {
        lock (Gate)
        {
            running = this;
            if (raw.sqlite3_get_autocommit(db) != 0) open.Clear(); // SQLite has rolled everything back (an interrupted write)
            if (tranCount == 0) { Exec($"SAVEPOINT s{id}"); open.Add(this); }
            tranCount++;
        }
    }

    public void Commit()
    {
        lock (Gate)
        {
            if (tranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--tranCount == 0) End($"RELEASE s{id}");
        }
    }

    public void Rollback()
    {
        lock (Gate)
        {
            if (tranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            tranCount = 0;
            End($"ROLLBACK TO s{id}; RELEASE s{id}");
        }
    }

    void End(string sql)
    {
        running = this;
        if (raw.sqlite3_get_autocommit(db) != 0) open.Clear();
        int i = open.IndexOf(this);
        if (i < 0) return;
        var inner = open.GetRange(i + 1, open.Count - i - 1);
        open.RemoveRange(i, open.Count - i);
        Exec(sql);
        foreach (var e in inner) { Exec($"SAVEPOINT s{e.id}"); open.Add(e); }
    }

    // ---------------------------------------------------------------- SQLite calls

    void Exec(string sql)
    {
        int rc = raw.sqlite3_exec(db, sql);
        if (rc != raw.SQLITE_OK) throw Error(rc);
    }

    sqlite3_stmt Prepare(string sql)
    {
        int rc = raw.sqlite3_prepare_v2(db, sql, out var stmt, out string tail);
        if (rc != raw.SQLITE_OK) throw Error(rc);
        if (!string.IsNullOrWhiteSpace(tail)) { raw.sqlite3_finalize(stmt); throw new SqlError(102, "Incorrect syntax near '" + tail.Trim() + "'."); }
        return stmt;
    }

    bool Step(sqlite3_stmt stmt)
    {
        int rc = raw.sqlite3_step(stmt);
        if (rc == raw.SQLITE_ROW) return true;
        if (rc == raw.SQLITE_DONE) return false;
        throw Error(rc);
    }

    static void Bind(sqlite3_stmt stmt, Dictionary<string, Param> prms)
    {
        for (int i = 1, n = raw.sqlite3_bind_parameter_count(stmt); i <= n; i++)
        {
            string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
            if (name == null || !prms.TryGetValue(name, out var p)) throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");
            if (p.NotSupplied) throw new SqlError(8178, $"The parameterized query expects the parameter '{p.Name}', which was not supplied.");
            BindValue(stmt, i, p.Value);
        }
    }

    static void BindValue(sqlite3_stmt stmt, int i, object v)
    {
        switch (v)
        {
            case null: raw.sqlite3_bind_null(stmt, i); break;
            case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
            case double d: raw.sqlite3_bind_double(stmt, i, d); break;
            case string s: raw.sqlite3_bind_text(stmt, i, s); break;
            case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
        }
    }

    static object[] ReadRow(sqlite3_stmt stmt, int n)
    {
        var row = new object[n];
        for (int i = 0; i < n; i++)
            row[i] = raw.sqlite3_column_type(stmt, i) switch
            {
                raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, i),
                raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, i),
                raw.SQLITE_TEXT => raw.sqlite3_column_text(stmt, i).utf8_to_string(),
                raw.SQLITE_BLOB => raw.sqlite3_column_blob(stmt, i).ToArray(),
                _ => null
            };
        return row;
    }

    /// <summary>SQLite's error as the SQL Server error that the client would have seen.</summary>
    SqlError Error(int rc)
    {
        string msg = raw.sqlite3_errmsg(db).utf8_to_string();
        Match m;
        if (rc == raw.SQLITE_INTERRUPT) return new SqlError(0, "cancelled");
        // A busy error comes after up to 10 seconds of SQLite's busy_timeout and is reported as
        // 1222. By default SQL Server waits without limit and raises 1222 only under SET
        // LOCK_TIMEOUT.
        if (rc is raw.SQLITE_BUSY or raw.SQLITE_LOCKED) return new SqlError(1222, "Lock request time out period exceeded.");
        if ((m = Regex.Match(msg, @"Msg (\d+): (.*)", RegexOptions.Singleline)).Success) return new SqlError(int.Parse(m.Groups[1].Value), m.Groups[2].Value);
        if ((m = Regex.Match(msg, @"^no such table: (?:\w+\.)?(.*)")).Success) return new SqlError(208, $"Invalid object name '{m.Groups[1].Value}'.");
        if ((m = Regex.Match(msg, @"^no such column: (.*)")).Success) return new SqlError(207, $"Invalid column name '{m.Groups[1].Value.Split('.')[^1]}'.");
        if ((m = Regex.Match(msg, @"^ambiguous column name: (.*)")).Success) return new SqlError(209, $"Ambiguous column name '{m.Groups[1].Value.Split('.')[^1]}'.");
        if ((m = Regex.Match(msg, @"^UNIQUE constraint failed: (\w+)\.")).Success) return new SqlError(2627, $"Violation of PRIMARY KEY or UNIQUE constraint. Cannot insert duplicate key in object 'dbo.{m.Groups[1].Value}'. ({msg})");
        if ((m = Regex.Match(msg, @"^NOT NULL constraint failed: (\w+)\.(\w+)")).Success) return new SqlError(515, $"Cannot insert the value NULL into column '{m.Groups[2].Value}', table 'CRMSYS.dbo.{m.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
        if ((m = Regex.Match(msg, "^near \"(.*)\": syntax error")).Success) return new SqlError(102, $"Incorrect syntax near '{m.Groups[1].Value}'.");
        if ((m = Regex.Match(msg, @"^no such function: (.*)")).Success) return new SqlError(195, $"'{m.Groups[1].Value}' is not a recognized built-in function name.");
        return new SqlError(50000, msg);
    }

    // ---------------------------------------------------------------- T-SQL values and functions

    static object N(object v) => v is DBNull ? null : v;
    static string Str(object v) => v switch { string s => s, double d => d.ToString("R", Inv), byte[] b => System.Text.Encoding.UTF8.GetString(b), _ => System.Convert.ToString(v, Inv) };
    static Exception Fail(int n, string m) => new InvalidOperationException($"Msg {n}: {m}");

    /// <summary>
    /// Dates are kept to the millisecond here, while SQL Server's datetime rounds to steps of 1/300
    /// second. A time ending in .005, for example, stays .005 here but becomes .007 there.
    /// </summary>
    public static string Stored(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-M-d H:mm:ss", "yyyy-M-d H:mm", "yyyy-M-d",
        "yyyy/M/d H:mm:ss", "yyyy/M/d H:mm", "yyyy/M/d", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
        "yyyy年M月d日", "yyyy年M月d日 H:mm:ss", "yyyy.M.d", "yyyy.M.d H:mm:ss"
    };

    static DateTime ToDate(object v)
    {
        switch (N(v))
        {
            case string s:
                s = s.Trim();
                if (s.Length == 0) return Epoch;
                if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out var d) || DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
                throw Fail(241, "Conversion failed when converting date and/or time from character string.");
            case long l: return Epoch.AddDays(l);
            case double x: return Epoch.AddDays(x);
            default: throw Fail(241, "Conversion failed when converting date and/or time from character string.");
        }
    }

    /// <summary>A SQLite value as the CLR value of a result column of type t (throws if it does not convert).</summary>
    static object ToClr(object v, TType t)
    {
        if (v == null) return null;
        switch (t.Kind)
        {
            case K.Int:
                return v switch { long l => l, double d => (long)Math.Truncate(d), string s when s.Trim() == "" => 0L, _ => long.Parse(Str(v).Trim(), NumberStyles.Integer, Inv) };
            case K.Bit:
                if (v is string b && (b.Trim() == "" || b.Equals("true", StringComparison.OrdinalIgnoreCase) || b.Equals("false", StringComparison.OrdinalIgnoreCase))) return b.Length == 4;
                return System.Convert.ToDouble(v is string bs ? double.Parse(bs, Inv) : v, Inv) != 0;
            case K.Decimal: return v is string ds ? decimal.Parse(ds.Trim(), NumberStyles.Float, Inv) : System.Convert.ToDecimal(v, Inv);
            case K.Float: return v is string fs ? (fs.Trim() == "" ? 0.0 : double.Parse(fs, NumberStyles.Float, Inv)) : System.Convert.ToDouble(v, Inv);
            case K.DateTime: return v is string ? ToDate(v) : throw new FormatException();
            case K.Guid: return v is byte[] g ? new Guid(g) : Guid.Parse(Str(v));
            case K.Binary: return v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(Str(v));
            default: return Str(v);
        }
    }

    /// <summary>CONVERT/CAST to a T-SQL type, and the conversion done when a value is stored in a typed column.</summary>
    static object ConvertTo(string type, object v, object style)
    {
        if (v == null) return null;
        var t = TType.ForConvert(type);
        try
        {
            switch (t.Kind)
            {
                case K.Text:
                    // The target length is counted in characters for every text type. SQL Server
                    // counts varchar length in bytes, and under this collation's code page a
                    // Chinese character takes two, so varchar(16) there keeps only 8 such
                    // characters.
                    string s = v is string ds && StoredDate.IsMatch(ds) ? FormatDate(ToDate(ds), style == null ? 0 : System.Convert.ToInt32(style, Inv)) : Str(v);
                    return t.Len > 0 && s.Length > t.Len ? s[..t.Len] : s;
                case K.DateTime: return Stored(ToDate(v));
                case K.Int: return ToClr(v, t);
                case K.Bit: return (bool)ToClr(v, t) ? 1L : 0L;
                case K.Decimal:
                    if (v is string e && e.Trim() == "") throw new FormatException();
                    // A decimal result is kept as a double rounded half away from zero. Unlike SQL
                    // Server's exact decimal, digits beyond double precision are lost.
                    return t.Scale >= 0 && type.Contains('(') ? Math.Round(System.Convert.ToDouble(ToClr(v, t)), t.Scale, MidpointRounding.AwayFromZero) : System.Convert.ToDouble(ToClr(v, t));
                case K.Float: return ToClr(v, t);
                case K.Guid: return ((Guid)ToClr(v, t)).ToString().ToUpperInvariant();
                default: return v;
            }
        }
        catch (Exception e) when (e is FormatException or OverflowException or InvalidCastException)
        {
            throw t.Kind switch
            {
                K.Int or K.Bit => Fail(245, $"Conversion failed when converting the nvarchar value '{Str(v)}' to data type {type}."),
                K.Guid => Fail(8169, "Conversion failed when converting from a character string to uniqueidentifier."),
                _ => Fail(8114, $"Error converting data type nvarchar to {type}.")
            };
        }
    }

    /// <summary>
    /// Styles not listed, such as 104, fall back to the style 0 layout here, whereas SQL Server
    /// gives each of them its own layout.
    /// </summary>
    static string FormatDate(DateTime d, int style) => style switch
    {
        20 or 120 => d.ToString("yyyy-MM-dd HH:mm:ss", Inv),
        21 or 121 or 25 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv),
        23 => d.ToString("yyyy-MM-dd", Inv),
        126 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv),
        101 => d.ToString("MM/dd/yyyy", Inv),
        102 => d.ToString("yyyy.MM.dd", Inv),
        103 => d.ToString("dd/MM/yyyy", Inv),
        8 or 108 => d.ToString("HH:mm:ss", Inv),
        111 => d.ToString("yyyy/MM/dd", Inv),
        112 => d.ToString("yyyyMMdd", Inv),
        _ => d.ToString("MMM", Inv) + " " + d.Day.ToString().PadLeft(2) + " " + d.Year + " " + d.ToString("%h", Inv).PadLeft(2) + d.ToString(":mmtt", Inv)
    };

    static object CharIndex(object find, object s, object start)
    {
        if (find == null || s == null || start == null) return null;
        string f = Str(find), x = Str(s); int st = Math.Max(1, System.Convert.ToInt32(start, Inv));
        return f.Length == 0 || st > x.Length ? 0L : (long)(x.IndexOf(f, st - 1, StringComparison.OrdinalIgnoreCase) + 1);
    }

    static object PatIndex(object pattern, object s)
    {
        if (pattern == null || s == null) return null;
        string p = Str(pattern), re = "";
        for (int i = 0; i < p.Length; i++)
        {
            char c = p[i];
            if (c == '%') re += ".*";
            else if (c == '_') re += ".";
            else if (c == '[') { int e = p.IndexOf(']', i); re += e < 0 ? "\\[" : "[" + (p[i + 1] == '^' ? "^" + Regex.Escape(p[(i + 2)..e]) : Regex.Escape(p[(i + 1)..e])) + "]"; if (e >= 0) i = e; }
            else re += Regex.Escape(c.ToString());
        }
        if (re.StartsWith(".*")) re = re[2..]; else re = "^" + re;
        if (re.EndsWith(".*")) re = re[..^2]; else re += "$";
        var m = Regex.Match(Str(s), re, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        return m.Success ? (long)(m.Index + 1) : 0L;
    }

    static string Part(string p) => p switch
    {
        "yy" or "yyyy" => "year", "qq" or "q" => "quarter", "mm" or "m" => "month", "dd" or "d" => "day", "dy" or "y" => "dayofyear",
        "wk" or "ww" => "week", "dw" or "w" => "weekday", "hh" => "hour", "mi" or "n" => "minute", "ss" or "s" => "second", "ms" => "millisecond", _ => p
    };

    static long DateDiff(string part, DateTime a, DateTime b)
    {
        long Trunc(DateTime d, long unit) => d.Ticks / unit;
        return Part(part) switch
        {
            "year" => b.Year - a.Year,
            "quarter" => (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3),
            "month" => (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month),
            "day" or "dayofyear" or "weekday" => (b.Date - a.Date).Days,
            "week" => (b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).Days / 7,
            "hour" => Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour),
            "minute" => Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute),
            "second" => Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond),
            "millisecond" => Trunc(b, TimeSpan.TicksPerMillisecond) - Trunc(a, TimeSpan.TicksPerMillisecond),
            _ => throw Fail(155, $"'{part}' is not a recognized datediff option.")
        };
    }

    static int DatePart(string part, DateTime d) => Part(part) switch
    {
        "year" => d.Year, "quarter" => (d.Month + 2) / 3, "month" => d.Month, "day" => d.Day, "dayofyear" => d.DayOfYear,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond,
        _ => throw Fail(155, $"'{part}' is not a recognized datepart option.")
    };

    static string DateName(string part, DateTime d) => Part(part) switch
    {
        "month" => d.ToString("MMMM", Inv), "weekday" => d.DayOfWeek.ToString(), _ => DatePart(part, d).ToString(Inv)
    };

    static DateTime DateAdd(string part, int n, DateTime d) => Part(part) switch
    {
        "year" => d.AddYears(n), "quarter" => d.AddMonths(3 * n), "month" => d.AddMonths(n),
        "day" or "dayofyear" or "weekday" => d.AddDays(n), "week" => d.AddDays(7 * n), "hour" => d.AddHours(n),
        "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n),
        _ => throw Fail(155, $"'{part}' is not a recognized dateadd option.")
    };
}
