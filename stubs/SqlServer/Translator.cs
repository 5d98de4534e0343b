// Stand-in for Microsoft SQL Server, written for this project: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and hands every statement on to PostgreSQL.
// This file: turns one T-SQL statement into PostgreSQL SQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    // Names as CREATE TABLE spelled them, and each column's kind (str, num, date, bool, bin).
    class Catalog
    {
        public Dictionary<string, string> Orig = new Dictionary<string, string>();
        public Dictionary<string, List<(string Col, string Kind)>> Tables = new Dictionary<string, List<(string, string)>>();

        public string KindOf(string table, string col)
        {
            if (table != null && Tables.TryGetValue(table, out var cols))
                foreach (var c in cols) if (c.Col == col) return c.Kind;
            if (table == null)
                foreach (var t in Tables.Values)
                    foreach (var c in t) if (c.Col == col) return c.Kind;
            return null;
        }
    }

    // What to do for one statement.
    class Plan
    {
        public List<string> Sql = new List<string>();
        public string Special;          // nocount-on, nocount-off, identity-off, restore, createdb, dropdb, ignore
        public string Arg1, Arg2;
        public byte CurCmd;             // for DONE: 0xC1 select, 0xC3 insert, 0xC4 delete, 0xC5 update
        public string NewTable;         // CREATE TABLE: lower name, and its columns
        public List<(string Lower, string Orig, string Kind)> NewColumns;
        public string NewTableOrig;
    }

    class Translator
    {
        public Catalog Cat;
        public Dictionary<string, string> Params;    // "@name" (lower) -> SQL literal
        public Dictionary<string, string> Aliases;   // lower -> spelling written in the query

        List<Tok> t;

        public Translator(Catalog cat, Dictionary<string, string> prms, Dictionary<string, string> aliases)
        {
            Cat = cat; Params = prms ?? new Dictionary<string, string>(); Aliases = aliases ?? new Dictionary<string, string>();
        }

        // Words that PostgreSQL reserves but T-SQL does not: written bare they are names, so quote them.
        static readonly HashSet<string> PgReserved = new HashSet<string>
        {
            "analyse", "analyze", "array", "asymmetric", "both", "current_catalog", "current_role", "deferrable", "do",
            "false", "initially", "lateral", "leading", "limit", "localtime", "localtimestamp", "offset", "only", "placing",
            "returning", "symmetric", "trailing", "true", "variadic", "window", "binary", "collation", "concurrently",
            "current_schema", "freeze", "ilike", "isnull", "notnull", "natural", "overlaps", "similar", "tablesample",
            "verbose", "cast", "fetch"
        };

        static readonly HashSet<string> NotAlias = new HashSet<string>
        {
            "end", "null", "and", "or", "not", "is", "like", "in", "between", "then", "else", "when", "case", "distinct",
            "all", "asc", "desc", "from", "as", "exists", "escape"
        };

        public Plan Translate(List<Tok> stmt)
        {
            t = StripDbo(stmt);
            var p = new Plan();
            string w0 = t[0].Kind == TK.Word ? t[0].Low : "";
            string w1 = t.Count > 1 && t[1].Kind == TK.Word ? t[1].Low : "";
            switch (w0)
            {
                case "select":
                    p.CurCmd = 0xC1;
                    p.Sql.Add(Emit(0, t.Count));
                    return p;
                case "insert":
                    p.CurCmd = 0xC3;
                    if (w1 != "into") t.Insert(1, new Tok(TK.Word, "into"));
                    FixEmptyStringsInInsert();
                    p.Sql.Add(Emit(0, t.Count));
                    return p;
                case "update":
                    p.CurCmd = 0xC5;
                    FixEmptyStringsInUpdate();
                    p.Sql.Add(Emit(0, t.Count));
                    return p;
                case "delete":
                    p.CurCmd = 0xC4;
                    if (w1 != "from") t.Insert(1, new Tok(TK.Word, "from"));
                    p.Sql.Add(Emit(0, t.Count));
                    return p;
                case "truncate":
                    p.Sql.Add(Emit(0, t.Count) + " restart identity");
                    return p;
                case "set":
                    return TranslateSet();
                case "create":
                    if (w1 == "table") return CreateTable();
                    if (w1 == "database") { p.Special = "createdb"; p.Arg1 = Name(t[2]).ToLowerInvariant(); return p; }
                    if (t.Any(x => x.Is("index"))) return CreateIndex();
                    break;
                case "alter":
                    if (w1 == "table") return AlterTable();
                    break;
                case "drop":
                    if (w1 == "table")
                    {
                        p.Sql.Add("drop table if exists " + Emit(2, t.Count));
                        return p;
                    }
                    if (w1 == "database") { p.Special = "dropdb"; p.Arg1 = Name(t[2]).ToLowerInvariant(); return p; }
                    p.Sql.Add(Emit(0, t.Count));
                    return p;
                case "if":
                    {
                        int d = t.FindIndex(x => x.Is("drop"));
                        if (d > 0 && d + 2 < t.Count && t[d + 1].Is("table"))
                        {
                            p.Sql.Add("drop table if exists " + Emit(d + 2, t.Count));
                            return p;
                        }
                        break;
                    }
                case "begin":
                    if (t.Count <= 3 && (w1 == "tran" || w1 == "transaction")) { p.Sql.Add("begin"); return p; }
                    break;
                case "commit":
                    p.Sql.Add("commit");
                    return p;
                case "rollback":
                    p.Sql.Add("rollback");
                    return p;
                case "restore":
                    {
                        // RESTORE DATABASE name FROM DISK = 'path'
                        int disk = t.FindIndex(x => x.Is("disk"));
                        var path = t.LastOrDefault(x => x.Kind == TK.Str);
                        if (w1 == "database" && disk > 0 && path != null)
                        {
                            p.Special = "restore"; p.Arg1 = Name(t[2]); p.Arg2 = path.Text;
                            return p;
                        }
                        break;
                    }
                // USE, PRINT and GO do nothing here. Unlike SQL Server, USE does not change the
                // current database and PRINT returns no message.
                case "use":
                case "print":
                case "go":
                    p.Special = "ignore";
                    return p;
            }
            // Other statements, such as DECLARE or EXEC, fail here with error 156, though SQL
            // Server runs them.
            throw new SqlError("The stand-in SQL Server does not support this statement: " + string.Join(" ", stmt.Take(12)), 156);
        }

        static List<Tok> StripDbo(List<Tok> stmt)
        {
            var r = new List<Tok>();
            for (int i = 0; i < stmt.Count; i++)
            {
                var k = stmt[i];
                if ((k.Kind == TK.Word || k.Kind == TK.Quoted) && k.Low == "dbo" && i + 1 < stmt.Count && stmt[i + 1].IsOp("."))
                {
                    i++;
                    continue;
                }
                r.Add(k);
            }
            return r;
        }

        // ---------- expressions ----------

        int Match(int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")") && --depth == 0) return i;
            }
            throw new SqlError("Incorrect syntax: missing ')'.", 102);
        }

        // Ranges [a,b) split at commas that are not inside parentheses.
        List<(int a, int b)> SplitCommas(int s, int e)
        {
            var r = new List<(int, int)>();
            int depth = 0, start = s;
            for (int i = s; i < e; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) depth--;
                else if (depth == 0 && t[i].IsOp(","))
                {
                    r.Add((start, i));
                    start = i + 1;
                }
            }
            if (e > start) r.Add((start, e));
            return r;
        }

        static string Q(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

        static string Name(Tok k) => k.Text;

        static string Join(List<string> parts)
        {
            var sb = new StringBuilder();
            foreach (var s in parts)
            {
                if (sb.Length > 0 && s != "." && sb[sb.Length - 1] != '.') sb.Append(' ');
                sb.Append(s);
            }
            return sb.ToString();
        }

        string EmitList(List<Tok> toks)
        {
            var saved = t;
            t = toks;
            try { return Emit(0, toks.Count); } finally { t = saved; }
        }

        string Emit(int s, int e)
        {
            var o = new List<string>();
            string limit = null;
            bool inOrder = false, desc = false;   // SQL Server sorts NULL lowest: first ascending, last descending
            int i = s;
            while (i < e)
            {
                var k = t[i];
                if (k.Is("order") && i + 1 < e && t[i + 1].Is("by")) { o.Add("order by"); i += 2; inOrder = true; desc = false; continue; }
                if (inOrder && k.IsOp(",")) { o.Add(desc ? "nulls last" : "nulls first"); desc = false; }
                if (inOrder && k.Is("desc")) desc = true;
                if (k.Is("select")) { i = EmitSelect(i, e, o, ref limit); continue; }
                if (k.IsOp("("))
                {
                    int j = Match(i);
                    o.Add("(" + Emit(i + 1, j) + ")");
                    i = j + 1;
                    continue;
                }
                // COLLATE and its name are dropped, so the collation SQL Server would apply to
                // this expression has no effect here.
                if (k.Is("collate") && i + 1 < e) { i += 2; continue; }
                // Locking hints such as NOLOCK are dropped together with their whole WITH (...)
                // list, whereas SQL Server changes its locking for them.
                if (k.Is("with") && i + 1 < e && t[i + 1].IsOp("(") && i + 2 < e &&
                    (t[i + 2].Is("nolock") || t[i + 2].Is("readpast") || t[i + 2].Is("rowlock") || t[i + 2].Is("updlock") || t[i + 2].Is("holdlock")))
                {
                    i = Match(i + 1) + 1;
                    continue;
                }
                if (k.Kind == TK.Word && !k.Text.StartsWith("@") && i + 1 < e && t[i + 1].IsOp("("))
                {
                    i = EmitFunc(i, o);
                    continue;
                }
                if ((k.Kind == TK.Str && k.Text.Trim() == "" || k.Kind == TK.Word && Params.TryGetValue(k.Low, out var pv) && pv == "''") &&
                    i >= 2 && IsComparison(t[i - 1]) &&
                    (t[i - 2].Kind == TK.Word || t[i - 2].Kind == TK.Quoted))
                {
                    // col = '' (or a parameter holding '') where col is a number or a date: SQL Server reads '' as 0 or 1900-01-01
                    string v = EmptyFor(null, t[i - 2].Low);
                    if (v != null) { o.Add(v == "0" ? v : Literal(v)); i++; continue; }
                }
                o.Add(Simple(k));
                i++;
            }
            if (inOrder) o.Add(desc ? "nulls last" : "nulls first");
            if (limit != null) o.Add("limit " + limit);
            return Join(o);
        }

        string Simple(Tok k)
        {
            switch (k.Kind)
            {
                case TK.Quoted: return Q(k.Text);
                case TK.Str: return Literal(k.Text);
                case TK.Num:
                    if (k.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return "'\\x" + k.Text.Substring(2) + "'::bytea";
                    return k.Text;
                case TK.Op:
                    if (k.Text == "!<") return ">=";
                    if (k.Text == "!>") return "<=";
                    return k.Text;
            }
            string low = k.Low;
            if (low.StartsWith("@@"))
            {
                if (low == "@@identity") return "tsql_identity()::numeric(38,0)";
                // @@VERSION returns this fixed text rather than the build string SQL Server
                // returns. Other @@ functions, such as @@ROWCOUNT or @@ERROR, raise an error here.
                if (low == "@@version") return "'Microsoft SQL Server stand-in on PostgreSQL'";
                throw new SqlError("The stand-in SQL Server does not support " + k.Text + ".", 137);
            }
            if (low.StartsWith("@"))
            {
                if (Params.TryGetValue(low, out var lit)) return lit;
                throw new SqlError("Must declare the scalar variable \"" + k.Text + "\".", 137);
            }
            // LIKE becomes ILIKE, so matching here always ignores case, whereas in SQL Server it
            // follows the collation.
            if (low == "like") return "ilike";
            if (PgReserved.Contains(low)) return Q(low);
            return k.Text;
        }

        static bool IsComparison(Tok k) =>
            k.Kind == TK.Op && (k.Text == "=" || k.Text == "<>" || k.Text == "!=" || k.Text == "<" || k.Text == ">" || k.Text == "<=" || k.Text == ">=");

        public static string Literal(string s) => "'" + s.Replace("\0", "").Replace("'", "''") + "'";

        int EmitSelect(int i, int e, List<string> o, ref string limit)
        {
            o.Add("select");
            i++;
            if (i < e && (t[i].Is("distinct") || t[i].Is("all"))) { o.Add(t[i].Low); i++; }
            if (i < e && t[i].Is("top"))
            {
                i++;
                if (t[i].IsOp("(")) { int j = Match(i); limit = Emit(i + 1, j); i = j + 1; }
                else { limit = Simple(t[i]); i++; }
                // TOP ... PERCENT is refused here, although SQL Server supports it.
                if (i < e && t[i].Is("percent"))
                    throw new SqlError("The stand-in SQL Server does not support TOP ... PERCENT.", 156);
            }
            int end = i, depth = 0;
            for (; end < e; end++)
            {
                if (t[end].IsOp("(")) depth++;
                else if (t[end].IsOp(")")) depth--;
                else if (depth == 0 && t[end].Kind == TK.Word && IsClauseWord(t[end].Low)) break;
            }
            var items = SplitCommas(i, end);
            var parts = new List<string>();
            foreach (var (a, b) in items) parts.Add(EmitItem(a, b));
            o.Add(string.Join(", ", parts));
            return end;
        }

        static bool IsClauseWord(string w) =>
            w == "from" || w == "into" || w == "where" || w == "group" || w == "order" || w == "having" ||
            w == "union" || w == "except" || w == "intersect" || w == "option";

        string EmitItem(int a, int b)
        {
            Tok alias = null;
            string expr = null;
            if (b - a >= 3 && (t[a].Kind == TK.Quoted || t[a].Kind == TK.Str || (t[a].Kind == TK.Word && !t[a].Text.StartsWith("@"))) && t[a + 1].IsOp("="))
            {
                alias = t[a];
                expr = Emit(a + 2, b);
            }
            else if (b - a >= 3 && t[b - 2].Is("as"))
            {
                alias = t[b - 1];
                expr = Emit(a, b - 2);
            }
            else if (b - a >= 2)
            {
                var last = t[b - 1];
                var prev = t[b - 2];
                bool lastOk = last.Kind == TK.Quoted || last.Kind == TK.Str ||
                              (last.Kind == TK.Word && !NotAlias.Contains(last.Low) && !last.Text.StartsWith("@"));
                bool prevOk = prev.IsOp(")") || prev.Kind == TK.Quoted || prev.Kind == TK.Num || prev.Kind == TK.Str ||
                              (prev.Kind == TK.Word && (prev.Is("end") || !NotAlias.Contains(prev.Low)));
                if (lastOk && prevOk && !(last.Kind == TK.Str && prev.Kind == TK.Str))
                {
                    alias = last;
                    expr = Emit(a, b - 1);
                }
            }
            if (alias == null)
            {
                // SQL Server leaves a computed column unnamed; PostgreSQL would name it after the function
                bool plainColumn = true;
                for (int k = a; k < b; k++)
                    if (!((k - a) % 2 == 0 ? t[k].Kind == TK.Word || t[k].Kind == TK.Quoted || t[k].IsOp("*") : t[k].IsOp(".")))
                        plainColumn = false;
                if (plainColumn && (b - a) % 2 == 1) return Emit(a, b);
                return Emit(a, b) + " as \"?column?\"";
            }
            string low = alias.Text.ToLowerInvariant();
            Aliases[low] = alias.Text;
            return expr + " as " + Q(low);
        }

        int EmitFunc(int i, List<string> o)
        {
            string name = t[i].Low;
            int open = i + 1, close = Match(open);
            var args = SplitCommas(open + 1, close);
            string inner() => Emit(open + 1, close);
            switch (name)
            {
                case "isnull":
                    o.Add("coalesce(" + inner() + ")");
                    break;
                case "convert":
                    {
                        if (args.Count < 2) throw new SqlError("CONVERT needs a type and a value.", 174);
                        var type = ReadType(args[0].a, args[0].b);
                        int? style = null;
                        if (args.Count > 2) style = int.Parse(t[args[2].a].Text, CultureInfo.InvariantCulture);
                        o.Add(CastTo(Emit(args[1].a, args[1].b), type, style));
                        break;
                    }
                case "cast":
                    {
                        int asAt = -1, depth = 0;
                        for (int k = open + 1; k < close; k++)
                        {
                            if (t[k].IsOp("(")) depth++;
                            else if (t[k].IsOp(")")) depth--;
                            else if (depth == 0 && t[k].Is("as")) asAt = k;
                        }
                        if (asAt < 0) throw new SqlError("CAST needs AS.", 156);
                        o.Add(CastTo(Emit(open + 1, asAt), ReadType(asAt + 1, close), null));
                        break;
                    }
                case "datediff":
                case "dateadd":
                case "datepart":
                case "datename":
                    {
                        var parts = new List<string> { Literal(t[args[0].a].Text.ToLowerInvariant()) };
                        for (int k = 1; k < args.Count; k++) parts.Add(Emit(args[k].a, args[k].b));
                        o.Add(name + "(" + string.Join(", ", parts) + ")");
                        break;
                    }
                case "count":
                    o.Add("count(" + inner() + ")::int");
                    break;
                case "sum":
                    o.Add("tsql_sumfix(sum(" + inner() + "))");
                    break;
                case "scope_identity":
                    o.Add("tsql_identity()::numeric(38,0)");
                    break;
                default:
                    o.Add(Simple(t[i]) + "(" + inner() + ")");
                    break;
            }
            return close + 1;
        }

        // A T-SQL type as written: base name and the numbers in parentheses.
        (string Base, List<string> Args) ReadType(int a, int b)
        {
            var args = new List<string>();
            for (int k = a + 1; k < b; k++)
                if (t[k].Kind == TK.Num || t[k].Is("max")) args.Add(t[k].Low);
            return (t[a].Low, args);
        }

        static string DateFormat(int style)
        {
            switch (style)
            {
                case 0: case 100: return "Mon DD YYYY HH12:MIAM";
                case 1: return "MM/DD/YY";
                case 101: return "MM/DD/YYYY";
                case 102: return "YYYY.MM.DD";
                case 103: return "DD/MM/YYYY";
                case 104: return "DD.MM.YYYY";
                case 105: return "DD-MM-YYYY";
                case 110: return "MM-DD-YYYY";
                case 111: return "YYYY/MM/DD";
                case 112: return "YYYYMMDD";
                case 8: case 24: case 108: return "HH24:MI:SS";
                case 114: return "HH24:MI:SS:MS";
                case 20: case 120: return "YYYY-MM-DD HH24:MI:SS";
                case 21: case 25: case 121: return "YYYY-MM-DD HH24:MI:SS.MS";
                case 23: return "YYYY-MM-DD";
                case 126: return "YYYY-MM-DD\"T\"HH24:MI:SS.MS";
            }
            return null;
        }

        static string CastTo(string expr, (string Base, List<string> Args) type, int? style)
        {
            string n = type.Args.Count > 0 ? type.Args[0] : null;
            switch (type.Base)
            {
                case "char": case "nchar": case "varchar": case "nvarchar": case "text": case "ntext": case "sysname":
                    {
                        string fmt = style.HasValue ? DateFormat(style.Value) : null;
                        // A style that DateFormat does not list is dropped and the value is cast
                        // to plain text, whereas SQL Server rejects an invalid style with an
                        // error.
                        string s = fmt != null ? "to_char(tsql_datetime(" + expr + "), '" + fmt + "')" : "(" + expr + ")::text";
                        if (n != null && n != "max") s = "left(" + s + ", " + n + ")";
                        return s;
                    }
                case "datetime": case "smalldatetime": case "datetime2":
                    return "tsql_datetime(" + expr + ")";
                case "date":
                    return "tsql_datetime(" + expr + ")::date";
                case "int": case "integer": return "(" + expr + ")::integer";
                case "smallint": case "tinyint": return "(" + expr + ")::smallint";
                case "bigint": return "(" + expr + ")::bigint";
                case "float": return "(" + expr + ")::double precision";
                case "real": return "(" + expr + ")::real";
                case "decimal": case "numeric":
                    return "(" + expr + ")::numeric" + (type.Args.Count > 0 ? "(" + string.Join(",", type.Args) + ")" : "(18,0)");
                case "money": case "smallmoney": return "(" + expr + ")::numeric(19,4)";
                case "bit": return "(" + expr + ")::boolean";
            }
            return "(" + expr + ")::" + type.Base;
        }

        // ---------- '' into non-string columns: SQL Server reads it as 0 or 1900-01-01 ----------

        string EmptyFor(string table, string col)
        {
            switch (Cat.KindOf(table, col))
            {
                case "date": return "1900-01-01";
                case "num": return "0";
                case "bool": return "0";
            }
            return null;
        }

        void ReplaceEmpty(int at, string table, string col)
        {
            if (at >= t.Count || t[at].Kind != TK.Str || t[at].Text.Trim() != "") return;
            string v = EmptyFor(table, col?.ToLowerInvariant());
            if (v == null) return;
            t[at] = v == "1900-01-01" ? new Tok(TK.Str, v) : new Tok(TK.Num, v);
        }

        void FixEmptyStringsInInsert()
        {
            // insert into T [(cols)] values (...)[, (...)]  or  insert into T [(cols)] select ..., '', ... [from ...]
            if (t.Count < 4 || (t[2].Kind != TK.Word && t[2].Kind != TK.Quoted)) return;
            string table = t[2].Low;
            int i = 3;
            List<string> cols;
            if (t[i].IsOp("("))
            {
                int j = Match(i);
                cols = SplitCommas(i + 1, j).Select(r => t[r.a].Low).ToList();
                i = j + 1;
            }
            else if (Cat.Tables.TryGetValue(table, out var all)) cols = all.Select(c => c.Col).ToList();
            else return;
            if (i < t.Count && t[i].Is("select"))
            {
                int f = i + 1, depth = 0;
                for (; f < t.Count && !(depth == 0 && t[f].Is("from")); f++)
                    if (t[f].IsOp("(")) depth++; else if (t[f].IsOp(")")) depth--;
                var sel = SplitCommas(i + 1, f);
                for (int k = 0; k < sel.Count && k < cols.Count; k++)
                    if (sel[k].b - sel[k].a == 1) ReplaceEmpty(sel[k].a, table, cols[k]);
                return;
            }
            if (i >= t.Count || !t[i].Is("values")) return;
            i++;
            while (i < t.Count && t[i].IsOp("("))
            {
                int j = Match(i);
                var vals = SplitCommas(i + 1, j);
                for (int k = 0; k < vals.Count && k < cols.Count; k++)
                    if (vals[k].b - vals[k].a == 1) ReplaceEmpty(vals[k].a, table, cols[k]);
                i = j + 1;
                if (i < t.Count && t[i].IsOp(",")) i++;
            }
        }

        void FixEmptyStringsInUpdate()
        {
            // update T set c = '' , ...
            if (t.Count < 4) return;
            string table = t[1].Low;
            int set = t.FindIndex(x => x.Is("set"));
            if (set < 0) return;
            for (int i = set + 1; i + 2 < t.Count; i++)
            {
                if (t[i].Is("where")) break;
                if ((t[i].Kind == TK.Word || t[i].Kind == TK.Quoted) && t[i + 1].IsOp("=") &&
                    (i + 3 == t.Count || t[i + 3].IsOp(",") || t[i + 3].Is("where")))
                    ReplaceEmpty(i + 2, table, t[i].Text);
            }
        }

        // ---------- SET ----------

        Plan TranslateSet()
        {
            // Any SET not matched below is ignored, such as SET ANSI_NULLS ON, SET DATEFORMAT dmy
            // or SET IDENTITY_INSERT t ON, so it changes nothing here where SQL Server would apply
            // it. SET of a variable is refused, although SQL Server allows it.
            var p = new Plan { Special = "ignore" };
            string w1 = t.Count > 1 ? t[1].Low : "";
            string last = t[t.Count - 1].Low;
            if (w1 == "nocount") p.Special = last == "on" ? "nocount-on" : "nocount-off";
            else if (w1 == "identity_insert" && last == "off") { p.Special = "identity-off"; p.Arg1 = t[2].Low; }
            else if (t.Count > 3 && t[2].IsOp("=") && t[1].Kind == TK.Word && !t[1].Text.StartsWith("@"))
                throw new SqlError("The stand-in SQL Server does not support this SET statement.", 156);
            else if (t.Count > 1 && t[1].Text.StartsWith("@"))
                throw new SqlError("The stand-in SQL Server does not support variables.", 156);
            return p;
        }

        // ---------- DDL ----------

        static (string Pg, string Kind) MapType(string name, List<string> args)
        {
            switch (name)
            {
                case "char": case "nchar": case "varchar": case "nvarchar": case "text": case "ntext": case "sysname": case "xml":
                    // Every string type becomes citext and the declared length is dropped. A value
                    // longer than varchar(n) or char(n) is stored whole, while SQL Server by
                    // default rejects it with a truncation error, and char(n) is not space-padded
                    // here.
                    return ("citext", "str");
                case "int": case "integer": return ("integer", "num");
                case "smallint": case "tinyint": return ("smallint", "num");
                case "bigint": return ("bigint", "num");
                case "float":
                    return (args.Count > 0 && int.TryParse(args[0], out int bits) && bits <= 24 ? "real" : "double precision", "num");
                case "real": return ("real", "num");
                case "decimal": case "numeric":
                    return ("numeric" + (args.Count > 0 ? "(" + string.Join(",", args) + ")" : "(18,0)"), "num");
                case "money": return ("numeric(19,4)", "num");
                case "smallmoney": return ("numeric(10,4)", "num");
                // smalldatetime and datetime2 both become timestamp(3). SQL Server rounds
                // smalldatetime to the minute, keeps up to seven fraction digits in datetime2, and
                // stores datetime in steps of about 3.33 ms.
                case "datetime": case "smalldatetime": case "datetime2": return ("timestamp(3)", "date");
                case "date": return ("date", "date");
                case "time": return ("time", "str");
                case "bit": return ("boolean", "bool");
                // timestamp and rowversion become plain bytea with no value of their own, whereas
                // SQL Server fills and changes them on every insert and update.
                case "image": case "varbinary": case "binary": case "timestamp": case "rowversion": return ("bytea", "bin");
                case "uniqueidentifier": return ("uuid", "str");
            }
            return (name, "str");
        }

        // Drops SQL Server storage words: CLUSTERED, ASC/DESC in key lists, WITH (...), ON [PRIMARY], TEXTIMAGE_ON ...
        List<Tok> Clean(int a, int b)
        {
            var r = new List<Tok>();
            for (int i = a; i < b; i++)
            {
                var k = t[i];
                if (k.Is("clustered") || k.Is("nonclustered") || k.Is("asc") || k.Is("desc") || k.Is("rowguidcol")) continue;
                if (k.Is("with") && i + 1 < b && t[i + 1].IsOp("(")) { i = Match(i + 1); continue; }
                if (k.Is("with") && i + 1 < b && (t[i + 1].Is("check") || t[i + 1].Is("nocheck"))) { i++; continue; }
                if ((k.Is("on") || k.Is("textimage_on")) && i + 1 < b && (t[i + 1].Low == "primary" || t[i + 1].Is("default"))) { i++; continue; }
                if (k.Is("collate")) { i++; continue; }
                if (k.Is("not") && i + 2 < b && t[i + 1].Is("for") && t[i + 2].Is("replication")) { i += 2; continue; }
                r.Add(k);
            }
            return r;
        }

        string ColumnDef(int a, int b, out string lower, out string orig, out string kind)
        {
            orig = Name(t[a]);
            lower = orig.ToLowerInvariant();
            int i = a + 1;
            string typeName = t[i].Low;
            var args = new List<string>();
            i++;
            if (i < b && t[i].IsOp("("))
            {
                int j = Match(i);
                for (int k = i + 1; k < j; k++) if (t[k].Kind == TK.Num || t[k].Is("max")) args.Add(t[k].Low);
                i = j + 1;
            }
            var (pg, kd) = MapType(typeName, args);
            kind = kd;
            var sb = new StringBuilder(Q(lower) + " " + pg);
            var rest = new List<Tok>();
            for (; i < b; i++)
            {
                var k = t[i];
                if (k.Is("identity"))
                {
                    string seed = "1", inc = "1";
                    if (i + 1 < b && t[i + 1].IsOp("("))
                    {
                        int j = Match(i + 1);
                        var nums = new List<string>();
                        for (int m = i + 2; m < j; m++) if (t[m].Kind == TK.Num) nums.Add((m > 0 && t[m - 1].IsOp("-") ? "-" : "") + t[m].Text);
                        if (nums.Count == 2) { seed = nums[0]; inc = nums[1]; }
                        i = j;
                    }
                    sb.Append(" generated by default as identity (start with " + seed + " increment by " + inc + ")");
                    continue;
                }
                if (k.Is("constraint")) { i++; continue; }
                rest.Add(k);
            }
            var saved = t;
            t = rest;
            var cleaned = Clean(0, rest.Count);
            t = saved;
            string tail = EmitList(cleaned);
            if (tail.Length > 0) sb.Append(" " + tail);
            return sb.ToString();
        }

        Plan CreateTable()
        {
            var p = new Plan();
            var nameTok = t[2];
            int open = 3;
            if (open >= t.Count || !t[open].IsOp("(")) throw new SqlError("CREATE TABLE needs a column list.", 102);
            int close = Match(open);
            string tl = nameTok.Low;
            var cols = new List<(string, string, string)>();
            var defs = new List<string>();
            foreach (var (a, b) in SplitCommas(open + 1, close))
            {
                string w = t[a].Kind == TK.Word ? t[a].Low : "";
                if (w == "constraint" || w == "primary" || w == "unique" || w == "foreign" || w == "check")
                {
                    defs.Add(EmitList(Clean(a, b)));
                    continue;
                }
                defs.Add(ColumnDef(a, b, out var lower, out var orig, out var kind));
                cols.Add((lower, orig, kind));
            }
            p.Sql.Add("create table " + Q(tl) + " (" + string.Join(", ", defs) + ")");
            p.NewTable = tl;
            p.NewTableOrig = nameTok.Text;
            p.NewColumns = cols;
            return p;
        }

        Plan CreateIndex()
        {
            // create [unique] [clustered] index name on table (cols) ...  -> PostgreSQL names the index itself
            var p = new Plan();
            bool unique = t.Take(4).Any(x => x.Is("unique"));
            int on = t.FindIndex(x => x.Is("on"));
            if (on < 0) throw new SqlError("CREATE INDEX needs ON.", 102);
            int open = t.FindIndex(on, x => x.IsOp("("));
            int close = Match(open);
            string cols = EmitList(Clean(open + 1, close));
            p.Sql.Add("create " + (unique ? "unique " : "") + "index on " + Emit(on + 1, open) + " (" + cols + ")");
            return p;
        }

        Plan AlterTable()
        {
            var p = new Plan();
            string table = Simple(t[2]);
            int i = 3;
            if (i < t.Count && t[i].Is("with")) i += 2;               // WITH CHECK / NOCHECK
            // ALTER TABLE ... CHECK or NOCHECK CONSTRAINT is ignored, so constraints are neither
            // disabled nor re-enabled here as SQL Server would do.
            if (i < t.Count && (t[i].Is("check") || t[i].Is("nocheck")) && i + 1 < t.Count && t[i + 1].Is("constraint"))
            {
                p.Special = "ignore";
                return p;
            }
            if (i < t.Count && t[i].Is("add"))
            {
                i++;
                int j = i;
                if (t[j].Is("constraint")) j += 2;
                if (j < t.Count && t[j].Is("default"))
                {
                    // ADD CONSTRAINT name DEFAULT (value) FOR column
                    int f = t.FindIndex(j, x => x.Is("for"));
                    p.Sql.Add("alter table " + table + " alter column " + Simple(t[f + 1]) + " set default " + Emit(j + 1, f));
                    return p;
                }
                if (j < t.Count && (t[j].Is("primary") || t[j].Is("unique") || t[j].Is("foreign") || t[j].Is("check")))
                {
                    p.Sql.Add("alter table " + table + " add " + EmitList(Clean(i, t.Count)));
                    return p;
                }
                var defs = new List<string>();
                var cols = new List<(string, string, string)>();
                foreach (var (a, b) in SplitCommas(i, t.Count))
                {
                    defs.Add("add column " + ColumnDef(a, b, out var lower, out var orig, out var kind));
                    cols.Add((lower, orig, kind));
                }
                p.Sql.Add("alter table " + table + " " + string.Join(", ", defs));
                p.NewTable = t[2].Low;
                p.NewColumns = cols;
                return p;
            }
            p.Sql.Add("alter table " + table + " " + EmitList(Clean(i, t.Count)));
            return p;
        }
    }
}
