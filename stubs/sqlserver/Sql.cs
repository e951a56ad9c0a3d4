// Zenravel SQL Server stand-in (stub): the SQLite side. T-SQL -> SQLite translation,
// SQL Server-like value conversions, schema loading and the column-type catalogue.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

static class Store
{
    static string path;

    // Opens (and if missing creates, from the T-SQL schema file) the SQLite database.
    public static void Init(string dbPath, string schemaPath)
    {
        path = dbPath;
        bool fresh = !File.Exists(path);
        using (var c = Open())
        {
            Exec(c, "PRAGMA journal_mode=WAL");
            LoadMeta(c);
            if (!fresh || schemaPath == null) return;
            try
            {
                using var tx = c.BeginTransaction();
                foreach (var toks in Sql.Split(File.ReadAllText(schemaPath)))
                {
                    string st = Sql.Rewrite(toks, new Dictionary<string, object>());
                    if (st == null) continue;
                    using var cmd = c.CreateCommand(); cmd.Transaction = tx; cmd.CommandText = st;
                    try { cmd.ExecuteNonQuery(); }
                    catch (Exception e) { throw new Exception(e.Message + "\n  in: " + st); }
                    if (st.StartsWith("create", StringComparison.OrdinalIgnoreCase)) LoadMeta(c, tx);
                }
                tx.Commit();
            }
            catch
            {
                c.Close(); SqliteConnection.ClearAllPools();
                foreach (var f in new[] { path, path + "-wal", path + "-shm" }) File.Delete(f);
                throw;
            }
        }
    }

    public static SqliteConnection Open()
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, DefaultTimeout = 30 }.ToString());
        c.Open();
        Exec(c, "PRAGMA busy_timeout=30000");
        c.CreateFunction<object, object>("tsql_int", Sql.ToIntV, true);
        c.CreateFunction<object, object>("tsql_float", Sql.ToFloatV, true);
        c.CreateFunction<object, object>("tsql_bit", Sql.ToBitV, true);
        c.CreateFunction<object, object>("tsql_date", Sql.ToDateV, true);
        return c;
    }

    static void Exec(SqliteConnection c, string sql)
    {
        using var cmd = c.CreateCommand(); cmd.CommandText = sql; cmd.ExecuteNonQuery();
    }

    // Reads every table's columns (declared types) into Sql.Tables.
    public static void LoadMeta(SqliteConnection c, SqliteTransaction tx = null)
    {
        var d = new Dictionary<string, List<Sql.Col>>(StringComparer.OrdinalIgnoreCase);
        var names = new List<string>();
        using (var cmd = c.CreateCommand())
        {
            cmd.Transaction = tx;
            cmd.CommandText = "select name from sqlite_master where type='table' and name not like 'sqlite_%'";
            using var r = cmd.ExecuteReader();
            while (r.Read()) names.Add(r.GetString(0));
        }
        foreach (var n in names)
        {
            var cols = new List<Sql.Col>();
            using var cmd = c.CreateCommand();
            cmd.Transaction = tx;
            cmd.CommandText = "pragma table_info(\"" + n.Replace("\"", "\"\"") + "\")";
            using var r = cmd.ExecuteReader();
            while (r.Read())
            {
                string type = r.GetString(2);
                cols.Add(new Sql.Col { Name = r.GetString(1), T = Sql.KindOf(type) });
            }
            d[n] = cols;
        }
        Sql.Tables = d;
    }
}

static class Sql
{
    public enum K { Int, BigInt, Bit, Float, Date, Text }
    public struct ColType { public K Kind; }
    public class Col { public string Name; public ColType T; }
    public static volatile Dictionary<string, List<Col>> Tables = new Dictionary<string, List<Col>>(StringComparer.OrdinalIgnoreCase);

    const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // ---------- value conversions (what SQL Server does when a value meets a typed column) ----------

    public static string Iso(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    static readonly Regex DateRx = new Regex(
        @"^(\d{4})[-/](\d{1,2})[-/](\d{1,2})(?:\s+(\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.(\d{1,7}))?)?)?$");

    // Parses the date strings the site produces ('2026/12/17 14:45:56', '2026/1/5', '2026-12-17', ISO).
    public static DateTime? ParseDate(string s)
    {
        s = s.Trim();
        var m = DateRx.Match(s);
        if (!m.Success) return null;
        try
        {
            int h = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0;
            var d = new DateTime(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), h,
                m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 0, m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0);
            if (m.Groups[7].Success) d = d.AddTicks(long.Parse(m.Groups[7].Value.PadRight(7, '0')));
            return d;
        }
        catch (ArgumentOutOfRangeException) { return null; }
    }

    static bool IsNull(object v) => v == null || v is DBNull;

    public static object ToIntV(object v)
    {
        if (IsNull(v)) return null;
        if (v is long || v is int) return Convert.ToInt64(v);
        if (v is double d) return (long)Math.Truncate(d);
        string s = Str(v).Trim();
        if (s == "") return 0L;
        if (long.TryParse(s, NumberStyles.Integer, Inv, out long l)) return l;
        if (double.TryParse(s, NumberStyles.Float, Inv, out d)) return (long)Math.Truncate(d);
        throw new Exception("Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
    }

    public static object ToFloatV(object v)
    {
        if (IsNull(v)) return null;
        if (v is long || v is int || v is double) return Convert.ToDouble(v);
        string s = Str(v).Trim();
        if (s == "") return 0.0;
        if (double.TryParse(s, NumberStyles.Float, Inv, out double d)) return d;
        throw new Exception("Error converting data type nvarchar to float.");
    }

    public static object ToBitV(object v)
    {
        if (IsNull(v)) return null;
        if (v is long || v is int || v is double) return Convert.ToDouble(v) != 0 ? 1L : 0L;
        string s = Str(v).Trim();
        if (s == "" || s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L;
        if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L;
        if (double.TryParse(s, NumberStyles.Float, Inv, out double d)) return d != 0 ? 1L : 0L;
        throw new Exception("Conversion failed when converting the nvarchar value '" + s + "' to data type bit.");
    }

    public static object ToDateV(object v)
    {
        if (IsNull(v)) return null;
        if (v is long || v is double) return Iso(new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v)));
        string s = Str(v).Trim();
        if (s == "") return "1900-01-01 00:00:00.000";
        var d = ParseDate(s);
        if (d == null) throw new Exception("Conversion failed when converting date and/or time from character string.");
        if (d.Value.Year < 1753) throw new Exception("The conversion of a nvarchar data type to a datetime data type resulted in an out-of-range value.");
        return Iso(d.Value);
    }

    public static string Str(object v) => v switch
    {
        null => "",
        string s => s,
        double d => d.ToString("R", Inv),
        byte[] b => Convert.ToHexString(b),
        _ => Convert.ToString(v, Inv),
    };

    public static long ToLong(object v)
    {
        try { return (long)(ToIntV(v) ?? 0L); } catch { return 0; }
    }

    public static double ToDouble(object v)
    {
        try { return (double)(ToFloatV(v) ?? 0.0); } catch { return 0; }
    }

    public static object ToBit(object v)
    {
        try { return ToBitV(v) ?? 0L; } catch { return 0L; }
    }

    // Maps a declared column type to the type sent to the client.
    public static ColType KindOf(string decl)
    {
        string d = (decl ?? "").Trim().ToLowerInvariant();
        int p = d.IndexOf('(');
        string name = (p < 0 ? d : d.Substring(0, p)).Trim();
        var t = new ColType { Kind = K.Text };
        switch (name)
        {
            case "int": case "integer": case "smallint": case "tinyint": t.Kind = K.Int; break;
            case "bigint": t.Kind = K.BigInt; break;
            case "bit": case "boolean": t.Kind = K.Bit; break;
            case "float": case "real": case "double": t.Kind = K.Float; break;
            case "datetime": case "datetime2": case "smalldatetime": case "date": case "datetimeoffset": t.Kind = K.Date; break;
        }
        return t;
    }

    // Type of a result column: the declared type, or for computed columns (and the INTEGER
    // identity key) the values' type, as SQL Server would give it (int when it fits).
    public static ColType ResultType(string decl, List<object[]> rows, int i)
    {
        string d = (decl ?? "").Trim().ToLowerInvariant();
        if (d != "integer" && d != "real" && d != "text" && d != "blob" && d != "")
            return KindOf(d);
        bool txt = false, dbl = false, big = false, lng = false;
        foreach (var r in rows)
        {
            switch (r[i])
            {
                case long l: lng = true; if (l < int.MinValue || l > int.MaxValue) big = true; break;
                case double _: dbl = true; break;
                case string _: txt = true; break;
            }
        }
        K k = txt ? K.Text : dbl ? K.Float : big ? K.BigInt : lng ? K.Int : d == "text" ? K.Text : d == "real" ? K.Float : K.Int;
        return new ColType { Kind = k };
    }

    // ---------- lexer ----------

    public class Tok
    {
        public char K;    // w word, q quoted name, s string, n number, p parameter, o operator, r raw SQL
        public string T;
        public Tok(char k, string t) { K = k; T = t; }
        public bool Is(string w) => (K == 'w') && T.Equals(w, StringComparison.OrdinalIgnoreCase);
        public bool Name => K == 'w' || K == 'q';
        public override string ToString() => K == 'q' ? "\"" + T.Replace("\"", "\"\"") + "\"" : K == 's' ? "'" + T.Replace("'", "''") + "'" : T;
    }

    static bool IdStart(char c) => char.IsLetter(c) || c == '_' || c == '#';
    static bool IdChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@';

    static List<Tok> Lex(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            if (c == '\'' || c == '"' || c == '[')
            {
                char close = c == '[' ? ']' : c; var sb = new StringBuilder(); i++;
                while (i < n)
                {
                    if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                r.Add(new Tok(c == '\'' ? 's' : 'q', sb.ToString()));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                int st = i;
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; }
                else
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E')) { i++; if (i < n && (s[i] == '+' || s[i] == '-')) i++; while (i < n && char.IsDigit(s[i])) i++; }
                }
                r.Add(new Tok('n', s.Substring(st, i - st)));
                continue;
            }
            if (c == '@')
            {
                int st = i++; if (i < n && s[i] == '@') i++;
                while (i < n && IdChar(s[i])) i++;
                string tx = s.Substring(st, i - st).ToLowerInvariant();
                r.Add(new Tok(tx.StartsWith("@@") ? 'w' : 'p', tx));
                continue;
            }
            if (IdStart(c)) { int st = i; while (i < n && IdChar(s[i])) i++; r.Add(new Tok('w', s.Substring(st, i - st))); continue; }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "||" || two == "!<" || two == "!>")
            {
                r.Add(new Tok('o', two == "!<" ? ">=" : two == "!>" ? "<=" : two)); i += 2; continue;
            }
            r.Add(new Tok('o', c.ToString())); i++;
        }
        return r;
    }

    static readonly HashSet<string> StmtStart = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "create", "insert", "alter", "drop", "use", "go" };

    // Splits a batch into statements: at ';', 'GO', and where a new CREATE/INSERT/... begins.
    public static List<List<Tok>> Split(string sql)
    {
        var all = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        foreach (var t in Lex(sql))
        {
            if (t.K == 'o' && t.T == "(") depth++;
            if (t.K == 'o' && t.T == ")") depth--;
            bool newStmt = depth == 0 && cur.Count > 0 && t.K == 'w' &&
                (StmtStart.Contains(t.T) || (t.Is("set") && !cur[0].Is("update")));
            if (newStmt || (t.K == 'o' && t.T == ";")) { if (cur.Count > 0) all.Add(cur); cur = new List<Tok>(); }
            if (!(t.K == 'o' && t.T == ";") && !t.Is("go")) cur.Add(t);
        }
        if (cur.Count > 0) all.Add(cur);
        return all;
    }

    // ---------- T-SQL -> SQLite, one statement ----------

    static readonly HashSet<string> Cmp = new HashSet<string> { "=", "<>", "!=", "<", ">", "<=", ">=" };
    static readonly HashSet<string> Arith = new HashSet<string> { "+", "-", "*", "/", "%", "||" };
    static readonly HashSet<string> Skip = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "set", "use", "go" };

    static Tok Raw(string s) => new Tok('r', s);
    static bool Op(List<Tok> t, int i, string o) => i >= 0 && i < t.Count && t[i].K == 'o' && t[i].T == o;
    static bool IsArith(List<Tok> t, int i) => i >= 0 && i < t.Count && (t[i].K == 'o' || t[i].K == 'r') && Arith.Contains(t[i].T);

    // Returns the SQLite statement, or null for statements that are no-ops here (SET, USE, ...).
    public static string Rewrite(List<Tok> t, Dictionary<string, object> ps)
    {
        if (t.Count == 0 || (t[0].K == 'w' && Skip.Contains(t[0].T))) return null;
        for (int i = 0; i + 1 < t.Count; i++)
            if (t[i].Name && t[i].T.Equals("dbo", StringComparison.OrdinalIgnoreCase) && Op(t, i + 1, ".")) { t.RemoveRange(i, 2); i--; }
        if (t[0].Is("create") && t.Count > 1 && t[1].Is("table")) return CreateTable(t);

        for (int i = 0; i < t.Count; i++)
        {
            bool call = Op(t, i + 1, "(");
            if (t[i].Is("len") && call) t[i] = Raw("length");
            else if (t[i].Is("getdate") && call && Op(t, i + 2, ")")) { t.RemoveRange(i + 1, 2); t[i] = Raw(Now); }
        }
        if (t[0].Is("delete") && t.Count > 1 && !t[1].Is("from")) t.Insert(1, Raw("from"));
        if (t[0].Is("insert") && t.Count > 1 && !t[1].Is("into")) t.Insert(1, Raw("into"));

        var tabs = new List<List<Col>>(); var tables = Tables;
        foreach (var x in t) if (x.Name && tables.TryGetValue(x.T, out var cl) && !tabs.Contains(cl)) tabs.Add(cl);
        Col FindCol(int i)
        {
            if (i < 0 || i >= t.Count || !t[i].Name || Op(t, i + 1, "(") || Op(t, i + 1, ".")) return null;
            foreach (var cl in tabs) foreach (var c in cl) if (c.Name.Equals(t[i].T, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        if (t[0].Is("insert")) InsertValues(t, tables);
        Top(t);

        // '+' between strings -> '||'
        for (int i = 1; i + 1 < t.Count; i++)
        {
            if (!(t[i].K == 'o' && t[i].T == "+")) continue;
            bool TextLike(int j) => (t[j].K == 'p' && ps.TryGetValue(t[j].T, out var v) && v is string) || FindCol(j)?.T.Kind == K.Text;
            bool NumLike(int j) { var c = FindCol(j); return t[j].K == 'n' || (c != null && c.T.Kind != K.Text && c.T.Kind != K.Date); }
            if (t[i - 1].K == 's' || t[i + 1].K == 's' || ((TextLike(i - 1) || TextLike(i + 1)) && !NumLike(i - 1) && !NumLike(i + 1)))
                t[i] = Raw("||");
        }

        // typed column compared with / assigned a string or parameter: convert the value as SQL Server does
        for (int i = 1; i + 1 < t.Count; i++)
        {
            if (t[i].K != 'o' || !Cmp.Contains(t[i].T)) continue;
            bool ValueAt(int j) => j >= 0 && j < t.Count && (t[j].K == 's' || t[j].K == 'p') && !IsArith(t, j - 1) && !IsArith(t, j + 1);
            Col c;
            if ((c = FindCol(i - 1)) != null && !IsArith(t, i - 2 - (Op(t, i - 2, ".") ? 2 : 0)) && ValueAt(i + 1)) Coerce(t, i + 1, c);
            else if ((c = FindCol(i + 1)) != null && !IsArith(t, i + 2) && ValueAt(i - 1)) Coerce(t, i - 1, c);
            else if ((c = FindCol(i - 1)) != null && c.T.Kind == K.Text && t[i + 1].K == 'n' && t[i].T != "=" && t[i].T != "<>" && t[i].T != "!=")
            {   // nvarchar column < number: SQL Server compares as numbers
                int s = Op(t, i - 2, ".") ? i - 3 : i - 1;
                string col = string.Join("", t.GetRange(s, i - s).Select(x => x.ToString()));
                t.RemoveRange(s, i - s); t.Insert(s, Raw("cast(" + col + " as real)")); i = s + 1;
            }
        }
        return string.Join(" ", t.Select(x => x.ToString()));
    }

    // Converts a string literal now, or wraps a parameter in a conversion function.
    static void Coerce(List<Tok> t, int i, Col c)
    {
        K k = c.T.Kind;
        if (k == K.Text) return;
        string fn = k == K.Int || k == K.BigInt ? "tsql_int" : k == K.Float ? "tsql_float" : k == K.Bit ? "tsql_bit" : "tsql_date";
        if (t[i].K == 'p') { t[i] = Raw(fn + "(" + t[i].T + ")"); return; }
        try
        {
            object v = fn == "tsql_int" ? ToIntV(t[i].T) : fn == "tsql_float" ? ToFloatV(t[i].T) : fn == "tsql_bit" ? ToBitV(t[i].T) : ToDateV(t[i].T);
            t[i] = v is string s ? new Tok('s', s) : new Tok('n', Str(v));
        }
        catch { }   // leave values SQL Server would reject as they are
    }

    // INSERT [INTO] t (cols) VALUES (...),(...): converts each plain value to its column's type.
    static void InsertValues(List<Tok> t, Dictionary<string, List<Col>> tables)
    {
        if (t.Count < 4 || !tables.TryGetValue(t[2].T, out var tab)) return;
        int j = 3; var cols = new List<Col>();
        if (Op(t, j, "("))
        {
            for (j++; j < t.Count && !Op(t, j, ")"); j++)
                if (t[j].Name) cols.Add(tab.FirstOrDefault(c => c.Name.Equals(t[j].T, StringComparison.OrdinalIgnoreCase)));
            j++;
        }
        if (j >= t.Count || !t[j].Is("values")) return;
        j++;
        while (Op(t, j, "("))
        {
            int depth = 0, start = j + 1, ci = 0;
            for (int k = j; k < t.Count; k++)
            {
                if (Op(t, k, "(")) { depth++; continue; }
                bool end = Op(t, k, ")") && depth == 1;
                if (Op(t, k, ")")) depth--;
                if (end || (Op(t, k, ",") && depth == 1))
                {
                    if (k - start == 1 && (t[start].K == 's' || t[start].K == 'p') && ci < cols.Count && cols[ci] != null) Coerce(t, start, cols[ci]);
                    ci++; start = k + 1;
                }
                if (end) { j = k + 1; break; }
                if (k == t.Count - 1) return;
            }
            if (Op(t, j, ",")) j++; else break;
        }
    }

    // SELECT [DISTINCT] TOP n ... -> SELECT ... LIMIT n (also inside subqueries).
    static void Top(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Is("select")) continue;
            int j = i + 1;
            if (j < t.Count && (t[j].Is("distinct") || t[j].Is("all"))) j++;
            if (j + 1 >= t.Count || !t[j].Is("top")) continue;
            int s = j++; List<Tok> lim = new List<Tok> { t[j++] };
            t.RemoveRange(s, j - s);
            int depth = 0, e = s;
            for (; e < t.Count; e++) { if (Op(t, e, "(")) depth++; else if (Op(t, e, ")")) { if (depth == 0) break; depth--; } }
            t.Insert(e, Raw("limit"));
            t.InsertRange(e + 1, lim);
        }
    }

    // CREATE TABLE in T-SQL -> SQLite, keeping the declared type names (they type the results).
    static string CreateTable(List<Tok> t)
    {
        int open = t.FindIndex(x => x.K == 'o' && x.T == "(");
        if (open < 0) throw new Exception("CREATE TABLE without column list");
        string name = string.Join("", t.GetRange(2, open - 2).Select(x => x.ToString()));
        var items = new List<List<Tok>>(); var cur = new List<Tok>(); int depth = 0;
        for (int i = open + 1; i < t.Count; i++)
        {
            if (Op(t, i, "(")) depth++;
            if (Op(t, i, ")")) { if (depth == 0) break; depth--; }
            if (depth == 0 && Op(t, i, ",")) { items.Add(cur); cur = new List<Tok>(); continue; }
            cur.Add(t[i]);
        }
        if (cur.Count > 0) items.Add(cur);
        var outs = new List<string>();
        foreach (var it in items)
        {
            if (it.Count == 0) continue;
            string col = it[0].ToString(), type = it.Count > 1 ? it[1].T.ToLowerInvariant() : "nvarchar", args = "";
            int k = 2;
            if (Op(it, k, "("))
            {
                int e = it.FindIndex(k, x => x.K == 'o' && x.T == ")");
                args = string.Join("", it.GetRange(k, e - k + 1).Select(x => x.T));
                if (args.Contains("max", StringComparison.OrdinalIgnoreCase)) args = "";
                k = e + 1;
            }
            type = type == "text" ? "ntext" : type == "real" ? "float" : type == "integer" ? "int" : type;
            var ct = KindOf(type + args);
            bool ident = false, pk = false, notNull = false; string def = null;
            while (k < it.Count)
            {
                if (it[k].Is("identity")) { ident = true; k++; if (Op(it, k, "(")) k = it.FindIndex(k, x => x.K == 'o' && x.T == ")") + 1; }
                else if (it[k].Is("primary")) { pk = true; k += 2; }
                else if (it[k].Is("not") && k + 1 < it.Count && it[k + 1].Is("null")) { notNull = true; k += 2; }
                else if (it[k].Is("default"))
                {
                    int s = ++k;
                    if (Op(it, k, "(")) { int d = 0; for (; k < it.Count; k++) { if (Op(it, k, "(")) d++; else if (Op(it, k, ")") && --d == 0) break; } k++; }
                    else { if (Op(it, k, "-")) k++; k++; }
                    def = Default(it.GetRange(s, Math.Min(k, it.Count) - s), ct.Kind);
                }
                else k++;   // NULL, CLUSTERED, ROWGUIDCOL, ...
            }
            if (ident || (pk && (ct.Kind == K.Int || ct.Kind == K.BigInt)))
            {
                outs.Add(col + " INTEGER PRIMARY KEY" + (ident ? " AUTOINCREMENT" : ""));
                continue;
            }
            outs.Add(col + " " + type + args + (pk ? " PRIMARY KEY" : "") + (notNull ? " NOT NULL" : "")
                + (def != null ? " DEFAULT " + def : "") + (ct.Kind == K.Text ? " COLLATE NOCASE" : ""));
        }
        return "CREATE TABLE " + name + " (" + string.Join(", ", outs) + ")";
    }

    // A column DEFAULT: getdate() -> local time in the stored format; literals converted to the column type.
    static string Default(List<Tok> d, K kind)
    {
        while (d.Count >= 2 && Op(d, 0, "(") && Op(d, d.Count - 1, ")")) d = d.GetRange(1, d.Count - 2);
        if (d.Count >= 1 && d[0].Is("getdate")) return "(" + Now + ")";
        if (d.Count == 1 && d[0].K == 's')
        {
            var one = new List<Tok> { d[0] };
            Coerce(one, 0, new Col { T = new ColType { Kind = kind } });
            return one[0].ToString();
        }
        if (d.Count == 1 && d[0].K == 'n' && kind == K.Date) return "'" + ToDateV(ToDouble(d[0].T)) + "'";
        return "(" + string.Join(" ", d.Select(x => x.ToString())) + ")";
    }
}
