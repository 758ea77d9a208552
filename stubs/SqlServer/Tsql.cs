// Part of the SQL Server stand-in: turns the T-SQL that the project sends into SQLite SQL, and guesses the
// SQL Server type and name of each result column from the statement's SELECT list.
using System.Text;

/// <summary>
/// Lexes T-SQL, splits batches into statements and rewrites each one into SQLite SQL. Along the way
/// it tracks the name and SQL Server type of each result column. Only the constructs handled below
/// are translated. Other function calls pass through by name, and some SQL Server features raise
/// SqlError instead.
/// </summary>
enum TK { Word, Ident, Str, Num, Param, Var, Op }

readonly record struct Tok(TK K, string S)
{
    public string L => S.ToLowerInvariant();
    public bool Is(string w) => K == TK.Word && S.Equals(w, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string o) => K == TK.Op && S == o;
}

sealed class SelItem { public string Name; public TType T; public bool Star; }

sealed class Rewritten { public string Sql; public List<SelItem> Select; }

sealed class TableDef
{
    public string Name, Sql;
    public List<(string Col, string Kind)> Coerce = new();
    public (string Col, long Seed, long Inc)? Identity;
}

static class Tsql
{
    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i], d = i + 1 < n ? s[i + 1] : '\0';
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && d == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && d == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
            if ((c == 'N' || c == 'n') && d == '\'') { i++; c = '\''; }
            if (c == '\'' || c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : c; var sb = new StringBuilder(); i++;
                while (i < n)
                {
                    if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                r.Add(new Tok(c == '\'' ? TK.Str : TK.Ident, sb.ToString())); continue;
            }
            int st = i;
            if (char.IsDigit(c) || (c == '.' && char.IsDigit(d)))
            {
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                r.Add(new Tok(TK.Num, s[st..i])); continue;
            }
            if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
            {
                i++; if (c == '@' && d == '@') i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '#' or '$' or '@')) i++;
                r.Add(new Tok(c != '@' ? TK.Word : d == '@' ? TK.Var : TK.Param, s[st..i])); continue;
            }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two is "<=" or ">=" or "<>" or "!=" or "!<" or "!>" or "||") { r.Add(new Tok(TK.Op, two)); i += 2; continue; }
            r.Add(new Tok(TK.Op, c.ToString())); i++;
        }
        return r;
    }

    public static int Match(List<Tok> t, int open)
    {
        for (int i = open, depth = 0; i < t.Count; i++)
        {
            if (t[i].IsOp("(")) depth++;
            else if (t[i].IsOp(")") && --depth == 0) return i;
        }
        throw new SqlError(102, "Incorrect syntax: missing ')'.");
    }

    /// <summary>Splits a batch into statements: at ';' and where a new statement plainly begins.</summary>
    public static List<List<Tok>> Split(List<Tok> t)
    {
        var res = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            if (k.IsOp("(")) depth++; else if (k.IsOp(")")) depth--;
            if (depth == 0 && k.IsOp(";")) { if (cur.Count > 0) res.Add(cur); cur = new(); continue; }
            if (depth == 0 && cur.Count > 0 && k.K == TK.Word && StartsStatement(t, i, cur)) { res.Add(cur); cur = new(); }
            cur.Add(k);
        }
        if (cur.Count > 0) res.Add(cur);
        return res;
    }

    static bool StartsStatement(List<Tok> t, int i, List<Tok> cur)
    {
        var prev = cur[^1]; string first = cur[0].L;
        switch (t[i].L)
        {
            case "insert": case "update": case "delete": return !prev.Is("on") && first != "create";
            case "exec": case "execute": case "use": case "commit": case "rollback": return true;
            case "set":
                return i + 2 < t.Count && t[i + 1].K == TK.Word && !t[i + 2].IsOp("=") && !t[i + 2].IsOp(".") && first != "update";
            case "select": return first is "set" or "exec" or "execute";
            default: return false;
        }
    }

    public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// <summary>The last part of a possibly qualified name ([dbo].[T], dbo..T).</summary>
    public static string LastName(List<Tok> t, ref int i)
    {
        string name = t[i].S;
        while (i + 2 < t.Count && t[i + 1].IsOp("."))
        {
            i++; while (t[i].IsOp(".") && i + 1 < t.Count) i++;
            name = t[i].S;
        }
        return name;
    }

    static readonly HashSet<string> DateKinds = new() { "datetime", "smalldatetime", "datetime2", "date" };

    /// <summary>CREATE TABLE in T-SQL to SQLite: SQL Server types kept as declared types, text columns compared
    /// with the TSQL collation, IDENTITY as AUTOINCREMENT (or a trigger), defaults rewritten.</summary>
    public static TableDef CreateTable(List<Tok> t, Rewriter rw)
    {
        int i = 2; var def = new TableDef { Name = LastName(t, ref i) };
        int open = i + 1, close = Match(t, open);
        var items = Ranges(t, open + 1, close);
        var tablePk = new List<string>();
        foreach (var (a, b) in items)
        {
            int j = t[a].Is("constraint") ? a + 2 : a;
            if (t[j].Is("primary")) tablePk.AddRange(Names(t, j, b));
        }
        var parts = new List<string>();
        foreach (var (a, b) in items)
        {
            int j = t[a].Is("constraint") ? a + 2 : a;
            if (t[j].Is("primary") || t[j].Is("unique"))
            {
                var cols = Names(t, j, b);
                if (!(t[j].Is("primary") && cols.Count == 1 && parts.Any(p => p.StartsWith(Quote(cols[0]) + " INTEGER PRIMARY KEY", StringComparison.OrdinalIgnoreCase))))
                    parts.Add((t[j].Is("primary") ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", cols.Select(Quote)) + ")");
                continue;
            }
            // Foreign keys, CHECK constraints and inline indexes are dropped, so SQL Server's
            // enforcement of them is absent here.
            if (t[j].Is("foreign") || t[j].Is("check") || t[j].Is("index")) continue;

            string col = t[a].S, type = t[a + 1].L, args = null; j = a + 2;
            if (j < b && t[j].IsOp("(")) { int c = Match(t, j); args = string.Concat(t.Skip(j + 1).Take(c - j - 1).Select(x => x.S)); j = c + 1; }
            bool notNull = false, pk = false, unique = false; string dflt = null; (long, long)? ident = null;
            while (j < b)
            {
                var k = t[j];
                if (k.Is("identity"))
                {
                    ident = (1, 1); j++;
                    if (j < b && t[j].IsOp("(")) { int c = Match(t, j); var ns = t.Skip(j + 1).Take(c - j - 1).Where(x => x.K == TK.Num).Select(x => long.Parse(x.S)).ToList(); if (ns.Count == 2) ident = (ns[0], ns[1]); j = c + 1; }
                }
                else if (k.Is("not") && j + 1 < b && t[j + 1].Is("null")) { notNull = true; j += 2; }
                else if (k.Is("default"))
                {
                    int s = ++j, e;
                    if (t[s].IsOp("(")) e = Match(t, s) + 1;
                    else if (t[s].K == TK.Word && s + 1 < b && t[s + 1].IsOp("(")) e = Match(t, s + 1) + 1;
                    else e = t[s].IsOp("-") ? s + 2 : s + 1;
                    dflt = rw.Rewrite(t.GetRange(s, e - s)).Sql; j = e;
                }
                else if (k.Is("primary")) { pk = true; j += 2; }
                else if (k.Is("unique")) { unique = true; j++; }
                else if (k.Is("constraint") || k.Is("collate")) j += 2;
                else if (k.Is("check") || k.Is("references")) break;
                else j++;
            }
            bool isText = type is "char" or "nchar" or "varchar" or "nvarchar" or "text" or "ntext" or "sysname" or "uniqueidentifier" or "xml";
            // An IDENTITY primary key becomes SQLite AUTOINCREMENT. The declared seed and
            // increment are not kept on this path, unlike in SQL Server.
            if (ident != null && (pk || (tablePk.Count == 1 && tablePk[0].Equals(col, StringComparison.OrdinalIgnoreCase))))
            {
                parts.Add(Quote(col) + " INTEGER PRIMARY KEY AUTOINCREMENT");
                continue;
            }
            // A (max) length is dropped, and date kinds get a trailing "text" so that FromDecl
            // still sees a date.
            string decl = type + (args != null && args.ToLowerInvariant() != "max" ? "(" + args + ")" : "") + (DateKinds.Contains(type) ? " text" : "");
            if (ident != null) { decl = type + " identity"; def.Identity = (col, ident.Value.Item1, ident.Value.Item2); }
            parts.Add(Quote(col) + " " + decl + (pk ? " PRIMARY KEY" : "") + (notNull && ident == null ? " NOT NULL" : "")
                + (dflt != null ? " DEFAULT (" + dflt + ")" : "") + (unique ? " UNIQUE" : "") + (isText ? " COLLATE TSQL" : ""));
            string kind = DateKinds.Contains(type) ? "datetime" : type == "bit" ? "bit"
                : type is "int" or "bigint" or "smallint" or "tinyint" ? "int"
                : type is "decimal" or "numeric" ? "decimal(" + (args ?? "18,0") + ")" : type is "money" or "smallmoney" ? "decimal(19,4)" : type is "float" or "real" ? "float" : null;
            if (kind != null && ident == null) def.Coerce.Add((col, kind));
        }
        def.Sql = "CREATE TABLE " + Quote(def.Name) + " (" + string.Join(", ", parts) + ")";
        return def;
    }

    /// <summary>CREATE [UNIQUE] [NON]CLUSTERED INDEX name ON table (cols) to SQLite.</summary>
    public static string CreateIndex(List<Tok> t)
    {
        int on = t.FindIndex(x => x.Is("on")), i = on + 1;
        string table = LastName(t, ref i);
        var cols = Names(t, i, t.Count).Select(Quote);
        var name = t[on - 1].S;
        return $"CREATE {(t[1].Is("unique") ? "UNIQUE " : "")}INDEX {Quote(name)} ON {Quote(table)} ({string.Join(", ", cols)})";
    }

    /// <summary>The comma-separated parts of t[a..b) (commas inside parentheses don't count).</summary>
    public static List<(int, int)> Ranges(List<Tok> t, int a, int b)
    {
        var r = new List<(int, int)>(); int s = a, depth = 0;
        for (int i = a; i < b; i++)
        {
            if (t[i].IsOp("(")) depth++; else if (t[i].IsOp(")")) depth--;
            else if (depth == 0 && t[i].IsOp(",")) { r.Add((s, i)); s = i + 1; }
        }
        if (s < b) r.Add((s, b));
        return r;
    }

    static List<string> Names(List<Tok> t, int a, int b)
    {
        int open = t.FindIndex(a, x => x.IsOp("("));
        if (open < 0 || open >= b) return new();
        int close = Match(t, open);
        return t.Skip(open + 1).Take(close - open - 1).Where(x => x.K is TK.Word or TK.Ident && !x.Is("asc") && !x.Is("desc")).Select(x => x.S).ToList();
    }
}

/// <summary>Rewrites one T-SQL statement. Knows the types of columns (by name) and of the parameters.</summary>
sealed class Rewriter
{
    readonly Func<string, TType> colType, paramType; readonly int tranCount;

    public Rewriter(Func<string, TType> colType, Func<string, TType> paramType, int tranCount)
    { this.colType = colType; this.paramType = paramType; this.tranCount = tranCount; }

    enum IK { Operand, Keyword, Op }

    sealed class It
    {
        public string Text; public TType T; public IK Kind; public string Col; public bool Star, Ident, Str, Concat; public List<SelItem> Sel;
        public bool Kw(string w) => Kind == IK.Keyword && Text.Equals(w, StringComparison.OrdinalIgnoreCase);
        public bool Op(string o) => Kind == IK.Op && Text == o;
    }

    static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
    {
        "select", "from", "where", "and", "or", "not", "in", "is", "like", "between", "exists", "case", "when", "then", "else",
        "end", "as", "on", "join", "inner", "left", "right", "outer", "full", "cross", "group", "by", "order", "asc", "desc",
        "having", "union", "all", "distinct", "top", "percent", "insert", "into", "values", "update", "set", "delete", "with",
        "over", "partition", "escape", "collate", "any", "some", "except", "intersect", "option", "default", "table", "limit"
    };

    static readonly HashSet<string> SelectEnd = new(StringComparer.OrdinalIgnoreCase)
    { "from", "into", "where", "group", "order", "union", "having", "except", "intersect", "option", "limit" };

    static readonly HashSet<string> SourceEnd = new(StringComparer.OrdinalIgnoreCase) { "where", "group", "order", "having", "union" };

    public Rewritten Rewrite(List<Tok> t)
    {
        var it = Seq(t, 0, t.Count);
        return new Rewritten { Sql = it.Text, Select = it.Sel };
    }

    It Seq(List<Tok> t, int a, int b) => Combine(Parse(t, a, b));

    List<It> Args(List<Tok> t, int a, int b) => Tsql.Ranges(t, a, b).Select(r => Seq(t, r.Item1, r.Item2)).ToList();

    List<It> Parse(List<Tok> t, int a, int b)
    {
        var list = new List<It>();
        for (int i = a; i < b; i++)
        {
            var k = t[i];
            bool keyword = k.K == TK.Word && Keywords.Contains(k.S);
            if (k.K == TK.Word && !keyword && i + 1 < b && t[i + 1].IsOp("("))
            {
                int close = Tsql.Match(t, i + 1);
                list.Add(Call(k.L, t, i + 2, close)); i = close; continue;
            }
            if (k.IsOp("("))
            {
                int close = Tsql.Match(t, i);
                var args = i + 1 < close && (t[i + 1].Is("select") || t[i + 1].Is("with")) ? new List<It> { Seq(t, i + 1, close) } : Args(t, i + 1, close);
                list.Add(new It { Text = "(" + string.Join(", ", args.Select(x => x.Text)) + ")", T = args.Count == 1 ? args[0].T : null, Sel = args.Count == 1 ? args[0].Sel : null });
                i = close; continue;
            }
            if (k.K == TK.Ident || (k.K == TK.Word && !keyword))
            {
                var parts = new List<string> { Name(k) }; string last = k.S; bool star = false;
                while (i + 2 < b && t[i + 1].IsOp(".") && (t[i + 2].K is TK.Word or TK.Ident || t[i + 2].IsOp("*")))
                {
                    i += 2;
                    if (t[i].IsOp("*")) { parts.Add("*"); star = true; break; }
                    parts.Add(Name(t[i])); last = t[i].S;
                }
                while (parts.Count > 1 && parts[0].Trim('"').ToLowerInvariant() is "dbo" or "crmsys") parts.RemoveAt(0);
                bool isNull = parts.Count == 1 && k.Is("null");
                list.Add(new It { Text = string.Join(".", parts), Col = star || isNull ? null : last, Star = star, Ident = parts.Count == 1 && !isNull, T = star || isNull ? null : colType(last) });
                continue;
            }
            switch (k.K)
            {
                case TK.Str: list.Add(new It { Text = "'" + k.S.Replace("'", "''") + "'", T = new TType(K.Text, Math.Max(k.S.Length, 1)), Str = true }); break;
                case TK.Num:
                    int dot = k.S.IndexOf('.');
                    // A literal with a decimal point gets precision 38 and its written scale. SQL
                    // Server sizes precision from the digits, so 1.50 is decimal(3,2) there but
                    // decimal(38,2) here.
                    var nt = k.S.Contains('e') || k.S.Contains('E') ? TType.Float : dot >= 0 ? new TType(K.Decimal, 17, 38, k.S.Length - dot - 1) : TType.Int;
                    list.Add(new It { Text = k.S, T = nt }); break;
                case TK.Param: list.Add(new It { Text = k.S, T = paramType(k.S) }); break;
                case TK.Var: list.Add(Var(k.L)); break;
                case TK.Word: list.Add(new It { Text = k.S, Kind = IK.Keyword }); break;
                default: list.Add(new It { Text = k.S, Kind = IK.Op, Star = k.S == "*" }); break;
            }
        }
        return list;
    }

    static string Name(Tok k) => k.K == TK.Ident ? Tsql.Quote(k.S) : k.S;

    It Var(string v) => v switch
    {
        "@@identity" => new It { Text = "last_insert_rowid()", T = TType.Int },
        "@@rowcount" => new It { Text = "changes()", T = TType.Int },
        "@@trancount" => new It { Text = tranCount.ToString(), T = TType.Int },
        "@@spid" => new It { Text = "51", T = TType.Int },
        "@@error" => new It { Text = "0", T = TType.Int },
        "@@version" => new It { Text = "'Microsoft SQL Server (CRMSYS stand-in on SQLite)'", T = TType.Text },
        _ => throw new SqlError(137, $"Must declare the scalar variable \"{v}\".")
    };

    It Call(string name, List<Tok> t, int a, int close)
    {
        It R(string text, TType type) => new() { Text = text, T = type };
        string Join(IEnumerable<It> xs) => string.Join(", ", xs.Select(x => x.Text));
        if (name == "cast")
        {
            int @as = -1;
            for (int i = a, depth = 0; i < close; i++)
            {
                if (t[i].IsOp("(")) depth++; else if (t[i].IsOp(")")) depth--;
                else if (depth == 0 && t[i].Is("as")) @as = i;
            }
            if (@as < 0) throw new SqlError(102, "Incorrect syntax near 'cast'.");
            return Convert(string.Concat(t.Skip(@as + 1).Take(close - @as - 1).Select(x => x.S)), Seq(t, a, @as), null);
        }
        var args = Args(t, a, close);
        It Arg(int i) => i < args.Count ? args[i] : throw new SqlError(174, $"The {name} function requires more arguments.");
        string Part() => "'" + Arg(0).Text.ToLowerInvariant() + "'";
        switch (name)
        {
            case "isnull": return R("ifnull(" + Join(args) + ")", Arg(0).T); // the first argument's type; unknown: read off the values
            case "convert": return Convert(Arg(0).Text.Replace(" ", ""), Arg(1), args.Count > 2 ? args[2].Text : null);
            case "getdate": case "sysdatetime": return R("getdate()", TType.DateTime);
            case "newid": return R("newid()", TType.Guid);
            case "scope_identity": return R("last_insert_rowid()", TType.Int);
            case "len": return R("tsql_len(" + Join(args) + ")", TType.Int);
            case "charindex": return R("tsql_charindex(" + Join(args) + ")", TType.Int);
            case "patindex": return R("tsql_patindex(" + Join(args) + ")", TType.Int);
            case "datediff": return R($"tsql_datediff({Part()}, {Arg(1).Text}, {Arg(2).Text})", TType.Int);
            case "datepart": return R($"tsql_datepart({Part()}, {Arg(1).Text})", TType.Int);
            case "datename": return R($"(tsql_datename({Part()}, {Arg(1).Text}) COLLATE TSQL)", TType.Text);
            case "dateadd": return R($"tsql_dateadd({Part()}, {Arg(1).Text}, {Arg(2).Text})", TType.DateTime);
            case "year": case "month": case "day": return R($"tsql_datepart('{name}', {Arg(0).Text})", TType.Int);
            case "count": return R("count(" + Join(args) + ")", TType.Int);
            case "count_big": return R("count(" + Join(args) + ")", TType.BigInt);
            case "row_number": case "rank": case "dense_rank": case "ntile": return R(name + "(" + Join(args) + ")", TType.BigInt);
            case "sum": case "avg": case "min": case "max": case "abs": case "round": case "floor": case "ceiling":
                var at = args.Count > 0 ? args[0].T : null;
                return R(name + "(" + Join(args) + ")", name == "sum" && at?.Kind == K.Decimal ? at with { Prec = 38 } : at);
            case "upper": case "lower": case "ltrim": case "rtrim": case "substring": case "replace": case "reverse":
                return R(name + "(" + Join(args) + ")", TType.Text);
            default: return R(name + "(" + Join(args) + ")", null);
        }
    }

    static It Convert(string type, It e, string style)
    {
        var tt = TType.ForConvert(type) ?? throw new SqlError(243, $"Type {type} is not a defined system type.");
        string call = $"tsql_convert('{type}', {e.Text}{(style != null ? ", " + style : "")})";
        return new It { Text = tt.IsText ? "(" + call + " COLLATE TSQL)" : call, T = tt };
    }

    It Combine(List<It> items)
    {
        int si = items.FindIndex(x => x.Kw("select"));
        string limit = null;
        int start = si + 1;
        if (si >= 0)
        {
            if (start < items.Count && (items[start].Kw("distinct") || items[start].Kw("all"))) start++;
            if (start + 1 < items.Count && items[start].Kw("top"))
            {
                limit = items[start + 1].Text; items.RemoveRange(start, 2);
                // TOP becomes a LIMIT appended to the end of the statement. TOP PERCENT and WITH
                // TIES, both valid in SQL Server, are rejected.
                if (start < items.Count && (items[start].Kw("percent") || items[start].Kw("with"))) throw new SqlError(50000, "TOP PERCENT / WITH TIES is not supported by this stand-in.");
            }
        }
        for (int i = 1; i + 1 < items.Count; i++)
        {
            if (!items[i].Op("+")) continue;
            var l = i >= 2 && items[i - 2].Concat ? TType.Text : items[i - 1].T; var r = items[i + 1].T;
            if ((l?.IsText == true || r?.IsText == true) && l?.IsNumber != true && r?.IsNumber != true) { items[i].Text = "||"; items[i].Concat = true; }
        }
        // SQL Server converts text compared with a datetime or bit to that type ('2024/1/5' = date, 'True' = 1)
        for (int i = 1; i + 1 < items.Count; i++)
        {
            if (items[i].Kind == IK.Op && items[i].Text is "=" or "<>" or "!=" or "<" or ">" or "<=" or ">=") { Coerce(items[i + 1], items[i - 1]); Coerce(items[i - 1], items[i + 1]); }
            else if (items[i].Kw("between") && i + 3 < items.Count) { Coerce(items[i + 1], items[i - 1]); Coerce(items[i + 3], items[i - 1]); }
            else if (items[i].Kw("case") && items[i + 1].Kind == IK.Operand)
                for (int j = i + 2; j + 1 < items.Count && !items[j].Kw("end"); j++) if (items[j].Kw("when")) Coerce(items[j + 1], items[i + 1]);
        }
        List<SelItem> sel = null;
        if (si >= 0)
        {
            sel = new(); var cur = new List<It>();
            for (int j = start; j < items.Count && !(items[j].Kind == IK.Keyword && SelectEnd.Contains(items[j].Text)); j++)
                if (items[j].Op(",")) { sel.Add(Item(cur)); cur = new(); } else cur.Add(items[j]);
            if (cur.Count > 0) sel.Add(Item(cur));
            // select * from (select ...) alias: the columns are the inner select's, with their spelling and types
            int fi = items.FindIndex(start, x => x.Kw("from"));
            int stop = fi < 0 ? -1 : items.FindIndex(fi, x => x.Kind == IK.Keyword && SourceEnd.Contains(x.Text));
            var inner = fi >= 0 && fi + 1 < items.Count ? items[fi + 1].Sel : null;
            int srcEnd = stop < 0 ? items.Count : stop;
            bool single = fi >= 0 && !items.Skip(fi).Take(srcEnd - fi).Any(x => x.Kw("join") || x.Op(","));
            if (sel.Count == 1 && sel[0].Name == "*" && single && inner != null && !inner.Any(x => x.Star)) sel = inner;
        }
        var text = string.Join(" ", items.Select(x => x.Text)) + (limit != null ? " LIMIT " + limit : "");
        return new It { Text = text, Sel = sel, T = sel != null ? sel.FirstOrDefault()?.T : Type(items) };
    }

    static void Coerce(It x, It other)
    {
        if (x.Kind != IK.Operand || x.T?.IsText != true) return;
        if (other.T?.Kind == K.DateTime) { x.Text = $"tsql_convert('datetime', {x.Text})"; x.T = TType.DateTime; }
        else if (other.T?.Kind == K.Bit && x.Str && x.Text.ToLowerInvariant() is "'true'" or "'false'") { x.Text = x.Text.Length == 6 ? "1" : "0"; x.T = TType.Bit; }
    }

    static SelItem Item(List<It> cur)
    {
        if (cur.Count == 1 && cur[0].Star) return new SelItem { Star = true, Name = cur[0].Text };
        string alias = null; var e = cur;
        if (cur.Count >= 3 && cur[^2].Kw("as")) { alias = Unquote(cur[^1]); e = cur.GetRange(0, cur.Count - 2); }
        else if (cur.Count >= 2 && (cur[^1].Ident || cur[^1].Str) && cur[^2].Kind != IK.Op) { alias = Unquote(cur[^1]); e = cur.GetRange(0, cur.Count - 1); }
        return new SelItem { Name = alias ?? (e.Count == 1 && e[0].Col != null ? e[0].Col : ""), T = Type(e) };
    }

    static string Unquote(It x) => x.Str ? x.Text[1..^1].Replace("''", "'") : x.Text.StartsWith('"') ? x.Text[1..^1].Replace("\"\"", "\"") : x.Text;

    /// <summary>T-SQL result type of an expression, as far as this code needs it.</summary>
    static TType Type(List<It> e)
    {
        // A CASE takes the type of its first THEN only. SQL Server combines the types of all
        // branches by precedence.
        int c = e.FindIndex(x => x.Kw("case"));
        if (c >= 0)
        {
            int th = e.FindIndex(c, x => x.Kw("then"));
            return th >= 0 && th + 1 < e.Count ? e[th + 1].T : null;
        }
        int over = e.FindIndex(x => x.Kw("over"));
        if (over > 0) e = e.Take(over).Concat(e.Skip(over + 2)).ToList();
        var ops = e.Where(x => x.Kind != IK.Operand).ToList(); var vals = e.Where(x => x.Kind == IK.Operand).ToList();
        if (vals.Count == 1 && ops.Count == 0) return vals[0].T;
        if (ops.Any(x => x.Op("||"))) return TType.Text;
        if (ops.Any(x => x.Kind == IK.Keyword || !(x.Op("+") || x.Op("-") || x.Op("*") || x.Op("/") || x.Op("%")))) return null;
        var ts = vals.Select(x => x.T).Where(x => x != null).ToList();
        if (ts.Any(x => x.Kind == K.DateTime)) return TType.DateTime;
        if (ts.Any(x => x.Kind == K.Float)) return TType.Float;
        // Mixed arithmetic with a decimal yields precision 38 and the largest scale. SQL Server
        // computes both from the operands.
        if (ts.Any(x => x.Kind == K.Decimal)) return new TType(K.Decimal, 17, 38, ts.Where(x => x.Kind == K.Decimal).Max(x => x.Scale));
        if (ts.Any(x => x.Kind == K.Int)) return ts.Any(x => x.Kind == K.Int && x.Len == 8) ? TType.BigInt : TType.Int;
        return null;
    }
}
