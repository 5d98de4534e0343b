// Stand-in for Microsoft SQL Server, written for this project: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and hands every statement on to PostgreSQL.
// This file: splits T-SQL text into tokens and statements.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    enum TK { Word, Quoted, Str, Num, Op }

    class Tok
    {
        public TK Kind;
        public string Text;   // for Quoted and Str: the inner text, unescaped
        public Tok(TK kind, string text) { Kind = kind; Text = text; }
        public string Low => Text.ToLowerInvariant();
        public bool Is(string word) => Kind == TK.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
        public bool IsOp(string op) => Kind == TK.Op && Text == op;
        public override string ToString() => Kind == TK.Str ? "'" + Text + "'" : Kind == TK.Quoted ? "[" + Text + "]" : Text;
    }

    static class Lexer
    {
        public static List<Tok> Lex(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c) || c == '\uFEFF') { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? n : end + 2;
                    continue;
                }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    list.Add(new Tok(TK.Str, ReadQuoted(sql, ref i, '\'')));
                    continue;
                }
                if (c == '[') { list.Add(new Tok(TK.Quoted, ReadQuoted(sql, ref i, ']'))); continue; }
                // Double quotes always delimit an identifier here, as in SQL Server only with
                // QUOTED_IDENTIFIER ON; with it OFF, SQL Server reads them as a string literal.
                if (c == '"') { list.Add(new Tok(TK.Quoted, ReadQuoted(sql, ref i, '"'))); continue; }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                    {
                        i += 2;
                        while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    }
                    else
                    {
                        while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                        if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n &&
                            (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                        {
                            i += 2;
                            while (i < n && char.IsDigit(sql[i])) i++;
                        }
                    }
                    list.Add(new Tok(TK.Num, sql.Substring(s, i - s)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    int s = i;
                    i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Tok(TK.Word, sql.Substring(s, i - s)));
                    continue;
                }
                if (i + 1 < n)
                {
                    string two = sql.Substring(i, 2);
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "!<" || two == "!>")
                    {
                        list.Add(new Tok(TK.Op, two));
                        i += 2;
                        continue;
                    }
                }
                list.Add(new Tok(TK.Op, c.ToString()));
                i++;
            }
            return list;
        }

        static string ReadQuoted(string sql, ref int i, char close)
        {
            var sb = new StringBuilder();
            i++; // opening quote
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == close)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                    i++;
                    return sb.ToString();
                }
                sb.Append(c);
                i++;
            }
            throw new SqlError("Unclosed quotation mark after the character string '" + sb + "'.", 105);
        }

        /// <summary>
        /// GO starts a statement here, though SQL Server itself does not accept GO, which only
        /// client tools treat as a batch separator.
        /// </summary>
        static readonly HashSet<string> StartWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "truncate", "create", "drop", "alter", "set", "exec", "execute",
            "declare", "if", "print", "use", "restore", "begin", "commit", "rollback", "go", "grant"
        };

        // Splits a batch into statements: at ';' and where a new statement visibly starts
        // (T-SQL does not need semicolons between statements).
        public static List<List<Tok>> Split(List<Tok> toks)
        {
            var result = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0, absorbed = 0;
            bool seenValues = false, seenSet = false;
            foreach (var t in toks)
            {
                if (t.IsOp("(")) depth++;
                if (t.IsOp(")")) depth--;
                if (depth == 0 && t.IsOp(";"))
                {
                    Flush();
                    continue;
                }
                if (depth == 0 && t.Kind == TK.Word && StartWords.Contains(t.Text) && cur.Count > 0 && !Continues(t))
                    Flush();
                if (depth == 0 && t.Is("values")) seenValues = true;
                if (depth == 0 && t.Is("set")) seenSet = true;
                cur.Add(t);
            }
            Flush();
            return result;

            void Flush()
            {
                if (cur.Count > 0) result.Add(cur);
                cur = new List<Tok>();
                absorbed = 0;
                seenValues = seenSet = false;
            }

            bool Continues(Tok t)
            {
                var first = cur[0];
                var last = cur[cur.Count - 1];
                if (first.Is("if") && absorbed == 0) { absorbed++; return true; }
                if (t.Is("select") && (last.Is("union") || last.Is("all") || last.Is("except") || last.Is("intersect"))) return true;
                if (t.Is("select") && first.Is("insert") && !seenValues) return true;
                if (t.Is("set") && first.Is("update") && !seenSet) return true;
                if ((first.Is("create") || first.Is("alter")) && (last.Is("on") || last.Is("delete") || last.Is("update"))) return true;
                return false;
            }
        }
    }

    // An error to hand back to the client as an ERROR token.
    class SqlError : Exception
    {
        public int Number;
        public SqlError(string message, int number = 50000) : base(message) { Number = number; }
    }
}
