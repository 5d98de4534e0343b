// Stand-in for Microsoft SQL Server, written for this project: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and hands every statement on to PostgreSQL.
// This file: what each PostgreSQL database gets so that translated T-SQL runs there
// (case-insensitive text, T-SQL functions, '+' on strings, loose comparisons, the name catalog).
using System.Collections.Generic;
using System.Text;
using Npgsql;

namespace SqlServerStandIn
{
    static class PgSetup
    {
        /// <summary>
        /// Where these functions differ from SQL Server: DATEPART week is the ISO week and weekday
        /// assumes Sunday as first day, whereas SQL Server counts weeks from 1 January and follows
        /// SET DATEFIRST; DATENAME gives the number as text, not a month or day name; an unknown
        /// datepart gives NULL in DATEPART and a count or step of days in DATEDIFF and DATEADD,
        /// where SQL Server raises an error.
        /// </summary>
        const string Functions = @"
CREATE EXTENSION IF NOT EXISTS citext;

-- string + string concatenates, as in T-SQL (NULL stays NULL)
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

CREATE FUNCTION getdate() RETURNS timestamp LANGUAGE sql VOLATILE AS $$ SELECT localtimestamp(3) $$;
CREATE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS $$ SELECT gen_random_uuid() $$;

CREATE FUNCTION tsql_datetime(timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE FUNCTION tsql_datetime(text) RETURNS timestamp LANGUAGE sql STABLE
  AS $$ SELECT CASE WHEN btrim($1) = '' THEN timestamp '1900-01-01'
                     WHEN btrim($1) ~ '^[0-9]{1,2}:[0-9]{1,2}(:[0-9]{1,2}([.][0-9]*)?)?$' THEN ('1900-01-01 ' || btrim($1))::timestamp
                     ELSE $1::timestamp END $$;

-- @@IDENTITY: the last identity value made on this connection, NULL before any
CREATE FUNCTION tsql_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE
  AS $$ BEGIN RETURN lastval(); EXCEPTION WHEN others THEN RETURN NULL; END $$;

-- SUM over int is int in SQL Server; PostgreSQL gives bigint
CREATE FUNCTION tsql_sumfix(bigint) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT $1::integer $$;
CREATE FUNCTION tsql_sumfix(numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE FUNCTION tsql_sumfix(double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;
CREATE FUNCTION tsql_sumfix(real) RETURNS real LANGUAGE sql IMMUTABLE AS $$ SELECT $1 $$;

CREATE FUNCTION round(double precision, integer) RETURNS double precision LANGUAGE sql IMMUTABLE
  AS $$ SELECT round($1::numeric, $2)::double precision $$;

CREATE FUNCTION len(text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT length(rtrim($1)) $$;
CREATE FUNCTION charindex(text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT strpos(lower($2), lower($1)) $$;
CREATE FUNCTION charindex(text, text, integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN p = 0 THEN 0 ELSE p + greatest($3, 1) - 1 END
  FROM strpos(lower(substr($2, greatest($3, 1))), lower($1)) AS p $$;

CREATE FUNCTION datepart(text, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower($1)
    WHEN 'year' THEN extract(year FROM $2) WHEN 'yy' THEN extract(year FROM $2) WHEN 'yyyy' THEN extract(year FROM $2)
    WHEN 'quarter' THEN extract(quarter FROM $2) WHEN 'qq' THEN extract(quarter FROM $2) WHEN 'q' THEN extract(quarter FROM $2)
    WHEN 'month' THEN extract(month FROM $2) WHEN 'mm' THEN extract(month FROM $2) WHEN 'm' THEN extract(month FROM $2)
    WHEN 'dayofyear' THEN extract(doy FROM $2) WHEN 'dy' THEN extract(doy FROM $2) WHEN 'y' THEN extract(doy FROM $2)
    WHEN 'day' THEN extract(day FROM $2) WHEN 'dd' THEN extract(day FROM $2) WHEN 'd' THEN extract(day FROM $2)
    WHEN 'week' THEN extract(week FROM $2) WHEN 'wk' THEN extract(week FROM $2) WHEN 'ww' THEN extract(week FROM $2)
    WHEN 'weekday' THEN extract(dow FROM $2) + 1 WHEN 'dw' THEN extract(dow FROM $2) + 1
    WHEN 'hour' THEN extract(hour FROM $2) WHEN 'hh' THEN extract(hour FROM $2)
    WHEN 'minute' THEN extract(minute FROM $2) WHEN 'mi' THEN extract(minute FROM $2) WHEN 'n' THEN extract(minute FROM $2)
    WHEN 'second' THEN floor(extract(second FROM $2)) WHEN 'ss' THEN floor(extract(second FROM $2)) WHEN 's' THEN floor(extract(second FROM $2))
    WHEN 'millisecond' THEN floor(extract(milliseconds FROM $2))::integer % 1000 WHEN 'ms' THEN floor(extract(milliseconds FROM $2))::integer % 1000
  END::integer $$;
CREATE FUNCTION datepart(text, text) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT datepart($1, tsql_datetime($2)) $$;
CREATE FUNCTION datename(text, timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$ SELECT datepart($1, $2)::text $$;
CREATE FUNCTION year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(year FROM $1)::integer $$;
CREATE FUNCTION year(text) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT extract(year FROM tsql_datetime($1))::integer $$;
CREATE FUNCTION month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(month FROM $1)::integer $$;
CREATE FUNCTION month(text) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT extract(month FROM tsql_datetime($1))::integer $$;
CREATE FUNCTION day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$ SELECT extract(day FROM $1)::integer $$;
CREATE FUNCTION day(text) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT extract(day FROM tsql_datetime($1))::integer $$;

-- DATEDIFF counts the boundaries crossed between a and b
CREATE FUNCTION datediff(text, timestamp, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower($1)
    WHEN 'year' THEN extract(year FROM $3) - extract(year FROM $2)
    WHEN 'yy' THEN extract(year FROM $3) - extract(year FROM $2)
    WHEN 'yyyy' THEN extract(year FROM $3) - extract(year FROM $2)
    WHEN 'quarter' THEN (extract(year FROM $3) * 4 + extract(quarter FROM $3)) - (extract(year FROM $2) * 4 + extract(quarter FROM $2))
    WHEN 'qq' THEN (extract(year FROM $3) * 4 + extract(quarter FROM $3)) - (extract(year FROM $2) * 4 + extract(quarter FROM $2))
    WHEN 'month' THEN (extract(year FROM $3) * 12 + extract(month FROM $3)) - (extract(year FROM $2) * 12 + extract(month FROM $2))
    WHEN 'mm' THEN (extract(year FROM $3) * 12 + extract(month FROM $3)) - (extract(year FROM $2) * 12 + extract(month FROM $2))
    WHEN 'm' THEN (extract(year FROM $3) * 12 + extract(month FROM $3)) - (extract(year FROM $2) * 12 + extract(month FROM $2))
    WHEN 'week' THEN (($3::date - extract(dow FROM $3)::integer) - ($2::date - extract(dow FROM $2)::integer)) / 7
    WHEN 'wk' THEN (($3::date - extract(dow FROM $3)::integer) - ($2::date - extract(dow FROM $2)::integer)) / 7
    WHEN 'hour' THEN extract(epoch FROM date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600
    WHEN 'hh' THEN extract(epoch FROM date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600
    WHEN 'minute' THEN extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60
    WHEN 'mi' THEN extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60
    WHEN 'n' THEN extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60
    WHEN 'second' THEN extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2))
    WHEN 'ss' THEN extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2))
    WHEN 's' THEN extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2))
    WHEN 'millisecond' THEN extract(epoch FROM date_trunc('milliseconds', $3) - date_trunc('milliseconds', $2)) * 1000
    WHEN 'ms' THEN extract(epoch FROM date_trunc('milliseconds', $3) - date_trunc('milliseconds', $2)) * 1000
    ELSE $3::date - $2::date   -- day, dd, d, dayofyear, dy, y
  END::integer $$;
CREATE FUNCTION datediff(text, text, text) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT datediff($1, tsql_datetime($2), tsql_datetime($3)) $$;
CREATE FUNCTION datediff(text, text, timestamp) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT datediff($1, tsql_datetime($2), $3) $$;
CREATE FUNCTION datediff(text, timestamp, text) RETURNS integer LANGUAGE sql STABLE AS $$ SELECT datediff($1, $2, tsql_datetime($3)) $$;

CREATE FUNCTION dateadd(text, integer, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT $3 + $2 * CASE lower($1)
    WHEN 'year' THEN interval '1 year' WHEN 'yy' THEN interval '1 year' WHEN 'yyyy' THEN interval '1 year'
    WHEN 'quarter' THEN interval '3 months' WHEN 'qq' THEN interval '3 months' WHEN 'q' THEN interval '3 months'
    WHEN 'month' THEN interval '1 month' WHEN 'mm' THEN interval '1 month' WHEN 'm' THEN interval '1 month'
    WHEN 'week' THEN interval '7 days' WHEN 'wk' THEN interval '7 days' WHEN 'ww' THEN interval '7 days'
    WHEN 'hour' THEN interval '1 hour' WHEN 'hh' THEN interval '1 hour'
    WHEN 'minute' THEN interval '1 minute' WHEN 'mi' THEN interval '1 minute' WHEN 'n' THEN interval '1 minute'
    WHEN 'second' THEN interval '1 second' WHEN 'ss' THEN interval '1 second' WHEN 's' THEN interval '1 second'
    WHEN 'millisecond' THEN interval '1 millisecond' WHEN 'ms' THEN interval '1 millisecond'
    ELSE interval '1 day'
  END $$;
CREATE FUNCTION dateadd(text, integer, text) RETURNS timestamp LANGUAGE sql STABLE AS $$ SELECT dateadd($1, $2, tsql_datetime($3)) $$;

-- identity columns continue after the largest id present (after seed rows with explicit ids)
CREATE FUNCTION tsql_resync(tbl text) RETURNS void LANGUAGE plpgsql AS $$
DECLARE r record;
BEGIN
  FOR r IN SELECT c.table_name, c.column_name FROM information_schema.columns c
           WHERE c.table_schema = 'public' AND (c.is_identity = 'YES' OR c.column_default LIKE 'nextval%')
             AND (tbl IS NULL OR c.table_name = tbl) LOOP
    EXECUTE format('SELECT setval(pg_get_serial_sequence(%L, %L), COALESCE((SELECT max(%I) FROM %I), 0) + 1, false)',
                   quote_ident(r.table_name), r.column_name, r.column_name, r.table_name);
  END LOOP;
END $$;

-- bit columns are boolean: let 1/0 be stored in them and compared with them
UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype;
CREATE FUNCTION tsql_bool_eq(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 = ($2 <> 0) $$;
CREATE FUNCTION tsql_bool_ne(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 <> ($2 <> 0) $$;
CREATE FUNCTION tsql_bool_eq(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT ($1 <> 0) = $2 $$;
CREATE FUNCTION tsql_bool_ne(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT ($1 <> 0) <> $2 $$;
CREATE OPERATOR = (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_bool_eq);
CREATE OPERATOR <> (LEFTARG = boolean, RIGHTARG = integer, FUNCTION = tsql_bool_ne);
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_bool_eq);
CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = boolean, FUNCTION = tsql_bool_ne);

-- a string compared with a number is read as a number, as SQL Server does (one that is no number matches nothing)
CREATE FUNCTION tsql_num(citext) RETURNS numeric LANGUAGE sql IMMUTABLE
  AS $$ SELECT CASE WHEN btrim($1::text) = '' THEN 0
                     WHEN $1::text ~ '^\s*[-+]?([0-9]+\.?[0-9]*|\.[0-9]+)([eE][-+]?[0-9]+)?\s*$' THEN btrim($1::text)::numeric END $$;
";

        /// <summary>
        /// Each operator compares a citext with a number through tsql_num, so WHERE code = 5
        /// matches no row whose code is not numeric, whereas SQL Server stops the query with
        /// conversion error 245 when it meets such a row.
        /// </summary>
        static string ComparisonOperators()
        {
            var sb = new StringBuilder();
            var ops = new Dictionary<string, string> { ["eq"] = "=", ["ne"] = "<>", ["lt"] = "<", ["gt"] = ">", ["le"] = "<=", ["ge"] = ">=" };
            foreach (var op in ops)
            {
                sb.Append($"CREATE FUNCTION tsql_sn_{op.Key}(citext, numeric) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT tsql_num($1) {op.Value} $2 $$;\n");
                sb.Append($"CREATE FUNCTION tsql_ns_{op.Key}(numeric, citext) RETURNS boolean LANGUAGE sql IMMUTABLE AS $$ SELECT $1 {op.Value} tsql_num($2) $$;\n");
                sb.Append($"CREATE OPERATOR {op.Value} (LEFTARG = citext, RIGHTARG = numeric, FUNCTION = tsql_sn_{op.Key});\n");
                sb.Append($"CREATE OPERATOR {op.Value} (LEFTARG = numeric, RIGHTARG = citext, FUNCTION = tsql_ns_{op.Key});\n");
            }
            return sb.ToString();
        }

        // The catalog of names as CREATE TABLE spelled them (PostgreSQL folds them to lower case).
        const string NamesTable = "CREATE TABLE __names (lower text, orig text, tbl text, typ text, ord integer);";

        // Gives the database its functions once; the __names table marks it as done.
        public static void Ensure(NpgsqlConnection conn)
        {
            using (var check = new NpgsqlCommand("SELECT to_regclass('public.__names') IS NOT NULL", conn))
                if ((bool)check.ExecuteScalar()) return;
            using (var tx = conn.BeginTransaction())
            {
                using (var lockCmd = new NpgsqlCommand("SELECT pg_advisory_xact_lock(1433); SELECT to_regclass('public.__names') IS NOT NULL", conn, tx))
                using (var rd = lockCmd.ExecuteReader())
                {
                    rd.NextResult();
                    rd.Read();
                    if (rd.GetBoolean(0)) return;
                }
                using (var cmd = new NpgsqlCommand(Functions + ComparisonOperators() + NamesTable, conn, tx))
                    cmd.ExecuteNonQuery();
                tx.Commit();
            }
            conn.ReloadTypes();
        }

        public static Catalog LoadCatalog(NpgsqlConnection conn)
        {
            var cat = new Catalog();
            using (var cmd = new NpgsqlCommand("SELECT lower, orig, tbl, typ FROM __names ORDER BY tbl, ord", conn))
            using (var rd = cmd.ExecuteReader())
                while (rd.Read())
                    Add(cat, rd.GetString(2), rd.GetString(0), rd.GetString(1), rd.GetString(3));
            return cat;
        }

        public static void Add(Catalog cat, string tbl, string lower, string orig, string typ)
        {
            cat.Orig[lower] = orig;
            if (tbl == "") return;
            if (!cat.Tables.TryGetValue(tbl, out var cols)) cat.Tables[tbl] = cols = new List<(string, string)>();
            cols.RemoveAll(c => c.Col == lower);
            cols.Add((lower, typ));
        }

        // Records the names of a new table (or new columns) in __names and in the catalog.
        public static void Remember(NpgsqlConnection conn, Catalog cat, Plan p)
        {
            var sql = new StringBuilder();
            if (p.NewTableOrig != null)
            {
                sql.Append($"DELETE FROM __names WHERE tbl = {Translator.Literal(p.NewTable)} OR (tbl = '' AND lower = {Translator.Literal(p.NewTable)});");
                sql.Append($"INSERT INTO __names VALUES ({Translator.Literal(p.NewTable)}, {Translator.Literal(p.NewTableOrig)}, '', 'table', 0);");
                cat.Tables.Remove(p.NewTable);
                Add(cat, "", p.NewTable, p.NewTableOrig, "table");
            }
            int ord = cat.Tables.TryGetValue(p.NewTable, out var existing) ? existing.Count : 0;
            foreach (var (lower, orig, kind) in p.NewColumns)
            {
                ord++;
                sql.Append($"INSERT INTO __names VALUES ({Translator.Literal(lower)}, {Translator.Literal(orig)}, {Translator.Literal(p.NewTable)}, '{kind}', {ord});");
                Add(cat, p.NewTable, lower, orig, kind);
            }
            using (var cmd = new NpgsqlCommand(sql.ToString(), conn)) cmd.ExecuteNonQuery();
        }
    }
}
