// Stand-in for Microsoft SQL Server, written for this project: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and hands every statement on to PostgreSQL.
// This file: one client connection: PRELOGIN, LOGIN7, SQL batches, RPC (sp_executesql),
// transaction manager requests, ATTENTION; statements run on one PostgreSQL connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    class Session
    {
        readonly TcpClient client;
        readonly TdsStream tds;
        readonly string pgBase;
        NpgsqlConnection pg;
        string database;
        Catalog cat = new Catalog();
        bool nocount, inTran;
        long tranId;

        public static bool LogStatements;

        public Session(TcpClient c, string pgConn)
        {
            client = c;
            tds = new TdsStream(c.GetStream());
            pgBase = pgConn;
        }

        public void Run()
        {
            try
            {
                while (tds.Read(out byte type, out byte status, out byte[] p))
                {
                    if ((status & 0x18) != 0) ResetConnection();
                    switch (type)
                    {
                        case PacketType.PreLogin: PreLogin(); break;
                        case PacketType.Login7: Login(p); break;
                        case PacketType.SqlBatch:
                            {
                                int hdr = HeadersLength(p);
                                RunBatch(Encoding.Unicode.GetString(p, hdr, p.Length - hdr), null, false);
                                break;
                            }
                        case PacketType.Rpc: Rpc(p); break;
                        case PacketType.TransactionManager: TransactionRequest(p); break;
                        case PacketType.Attention:
                            {
                                // Attention is answered at once with a DONE carrying the attention
                                // flag. Each request runs to its end before the next packet is
                                // read, so a running statement cannot be cancelled, unlike in SQL
                                // Server.
                                var w = new TokenWriter();
                                w.Done(0xFD, TokenWriter.DoneAttn, 0, 0);
                                tds.Send(PacketType.Reply, w.ToArray());
                                break;
                            }
                        default:
                            Console.Error.WriteLine("tds: unknown packet type 0x" + type.ToString("X2"));
                            return;
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine("tds: session ended: " + e); }
            finally
            {
                pg?.Dispose();
                client.Close();
            }
        }

        static int U16(byte[] p, int at) => p[at] | (p[at + 1] << 8);

        // TDS 7.2+ requests start with ALL_HEADERS, whose first DWORD is its total length.
        static int HeadersLength(byte[] p) => p.Length >= 4 ? BitConverter.ToInt32(p, 0) : 0;

        // ---------- PRELOGIN and LOGIN7 ----------

        void PreLogin()
        {
            // options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off)
            var opts = new (byte Token, byte[] Data)[]
            {
                (0, new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[0]),
                (4, new byte[] { 0 }),
            };
            var ms = new MemoryStream();
            int offset = opts.Length * 5 + 1;
            foreach (var o in opts)
            {
                ms.WriteByte(o.Token);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(o.Data.Length >> 8)); ms.WriteByte((byte)o.Data.Length);
                offset += o.Data.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o.Data, 0, o.Data.Length);
            tds.Send(PacketType.Reply, ms.ToArray());
        }

        void Login(byte[] p)
        {
            uint version = BitConverter.ToUInt32(p, 4);
            int packetSize = BitConverter.ToInt32(p, 8);
            string Field(int at) => Encoding.Unicode.GetString(p, U16(p, at), U16(p, at + 2) * 2);
            // The login name and password in LOGIN7 are never read, so every login is accepted
            // here, while SQL Server rejects credentials it cannot authenticate. Only the database
            // field decides which PostgreSQL database is opened, and an empty name is taken as
            // master.
            database = Field(68);
            if (database == "") database = "master";
            var w = new TokenWriter();
            try
            {
                pg = Open(database);
                cat = PgSetup.LoadCatalog(pg);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("tds: login to " + database + " failed: " + e.Message);
                w.Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed. (" + e.Message + ")", 11);
                w.Done(0xFD, TokenWriter.DoneError, 0, 0);
                tds.Send(PacketType.Reply, w.ToArray());
                return;
            }
            if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
            if (version > 0x74000004) version = 0x74000004;
            w.EnvChange(1, database, "master");
            w.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.LoginAck(version);
            w.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            w.Done(0xFD, 0, 0, 0);
            tds.Send(PacketType.Reply, w.ToArray());
            tds.PacketSize = packetSize;
        }

        NpgsqlConnection Open(string database)
        {
            var b = new NpgsqlConnectionStringBuilder(pgBase) { Database = PgName(database) };
            var c = new NpgsqlConnection(b.ConnectionString);
            c.Open();
            PgSetup.Ensure(c);
            return c;
        }

        static string PgName(string database)
        {
            string low = database.ToLowerInvariant();
            return low == "master" ? "postgres" : low;
        }

        void ResetConnection()
        {
            // Only the open transaction and the NOCOUNT flag are reset, and the catalog is
            // reloaded. SQL Server's connection reset also restores SET options and drops
            // temporary tables, which does not happen in this stub.
            if (inTran && pg != null) Exec(pg, "rollback");
            inTran = false;
            nocount = false;
            if (pg != null) cat = PgSetup.LoadCatalog(pg);
        }

        static void Exec(NpgsqlConnection c, string sql)
        {
            using (var cmd = new NpgsqlCommand(sql, c)) cmd.ExecuteNonQuery();
        }

        // ---------- transactions (SqlTransaction) ----------

        void TransactionRequest(byte[] p)
        {
            int pos = HeadersLength(p);
            int request = U16(p, pos);
            pos += 2;
            var w = new TokenWriter();
            var descriptor = BitConverter.GetBytes(tranId);
            try
            {
                switch (request)
                {
                    case 5: // begin
                        Exec(pg, "begin");
                        inTran = true;
                        tranId++;
                        w.EnvChangeBytes(8, BitConverter.GetBytes(tranId), new byte[0]);
                        break;
                    case 7: // commit
                        Exec(pg, "commit");
                        inTran = false;
                        w.EnvChangeBytes(9, new byte[0], descriptor);
                        break;
                    case 8: // rollback, to a savepoint when named
                        {
                            int len = p[pos];
                            string name = Encoding.Unicode.GetString(p, pos + 1, len * 2);
                            if (name != "") { Exec(pg, "rollback to savepoint " + Quote(name)); break; }
                            Exec(pg, "rollback");
                            inTran = false;
                            w.EnvChangeBytes(10, new byte[0], descriptor);
                            break;
                        }
                    case 9: // save
                        {
                            int len = p[pos];
                            Exec(pg, "savepoint " + Quote(Encoding.Unicode.GetString(p, pos + 1, len * 2)));
                            break;
                        }
                }
                w.Done(0xFD, 0, 0, 0);
            }
            catch (PostgresException e)
            {
                w.Error(50000, e.MessageText);
                w.Done(0xFD, TokenWriter.DoneError, 0, 0);
            }
            tds.Send(PacketType.Reply, w.ToArray());
        }

        static string Quote(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

        // ---------- RPC: sp_executesql ----------

        void Rpc(byte[] p)
        {
            int pos = HeadersLength(p);
            int nameLen = U16(p, pos);
            pos += 2;
            string proc;
            if (nameLen == 0xFFFF)
            {
                int id = U16(p, pos);
                pos += 2;
                proc = id == 10 ? "sp_executesql" : "procedure id " + id;
            }
            else
            {
                proc = Encoding.Unicode.GetString(p, pos, nameLen * 2);
                pos += nameLen * 2;
            }
            pos += 2; // option flags
            var names = new List<string>();
            var values = new List<object>();
            try
            {
                while (pos < p.Length && p[pos] != 0x80 && p[pos] != 0xFF && p[pos] != 0xFE)
                {
                    int nl = p[pos++];
                    names.Add(Encoding.Unicode.GetString(p, pos, nl * 2).ToLowerInvariant());
                    pos += nl * 2;
                    pos++; // status flags
                    values.Add(Params.Read(p, ref pos));
                }
            }
            catch (Exception e)
            {
                SendError("Could not read the RPC parameters: " + e.Message);
                return;
            }
            string shortName = proc.Split('.').Last().Trim('[', ']').ToLowerInvariant();
            // Only sp_executesql is run. Any other procedure, whether named or given by id, gets
            // error 2812 here, whereas SQL Server would run it if it exists.
            if (shortName != "sp_executesql" || values.Count == 0 || !(values[0] is string))
            {
                SendError("Could not find stored procedure '" + proc + "'.", 2812);
                return;
            }
            var prms = new Dictionary<string, string>();
            var declared = values.Count > 1 && values[1] is string decl
                ? Regex.Matches(decl, @"@[\w@#$]+").Select(m => m.Value.ToLowerInvariant()).ToList()
                : new List<string>();
            for (int i = 2; i < values.Count; i++)
            {
                string name = names[i] != "" ? names[i] : i - 2 < declared.Count ? declared[i - 2] : "";
                if (!name.StartsWith("@")) name = "@" + name;
                prms[name] = Params.Literal(values[i]);
            }
            RunBatch((string)values[0], prms, true);
        }

        void SendError(string message, int number = 50000)
        {
            var w = new TokenWriter();
            w.Error(number, message);
            w.Done(0xFD, TokenWriter.DoneError, 0, 0);
            tds.Send(PacketType.Reply, w.ToArray());
        }

        // ---------- running statements ----------

        void RunBatch(string sql, Dictionary<string, string> prms, bool rpc)
        {
            var w = new TokenWriter();
            var aliases = new Dictionary<string, string>();
            byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
            bool failed = false;
            string current = sql;
            try
            {
                if (pg == null) throw new SqlError("Not logged in.");
                if (pg.State != System.Data.ConnectionState.Open)
                {
                    // the PostgreSQL session was ended (e.g. its database was restored): start a new one
                    pg.Dispose();
                    pg = Open(database);
                    cat = PgSetup.LoadCatalog(pg);
                    inTran = false;
                }
                var tr = new Translator(cat, prms, aliases);
                foreach (var stmt in Lexer.Split(Lexer.Lex(sql)))
                {
                    current = string.Join(" ", stmt);
                    var plan = tr.Translate(stmt);
                    RunPlan(plan, w, doneToken, aliases);
                }
            }
            catch (Exception e) when (e is SqlError || e is NpgsqlException || e is InvalidCastException || e is OverflowException || e is FormatException)
            {
                // The first failing statement ends the whole batch, and PostgreSQL errors are
                // reported as number 50000. SQL Server instead keeps running the batch after many
                // statement-level errors and gives each error its own number.
                string msg = e is PostgresException pe ? pe.MessageText : e.Message;
                Console.Error.WriteLine("tds: error: " + msg + "\n    in: " + current);
                w.Error(e is SqlError se ? se.Number : 50000, msg);
                failed = true;
            }
            ushort status = (ushort)((failed ? TokenWriter.DoneError : 0) | (inTran ? TokenWriter.DoneInXact : 0));
            if (rpc)
            {
                w.ReturnStatus(failed ? -6 : 0);
                w.Done(0xFE, status, 0, 0);
            }
            else w.Done(0xFD, status, 0, 0);
            tds.Send(PacketType.Reply, w.ToArray());
        }

        void RunPlan(Plan plan, TokenWriter w, byte doneToken, Dictionary<string, string> aliases)
        {
            switch (plan.Special)
            {
                case "nocount-on": nocount = true; break;
                case "nocount-off": nocount = false; break;
                case "identity-off": Exec(pg, "SELECT tsql_resync(" + Translator.Literal(plan.Arg1) + ")"); break;
                case "restore": Restore(plan.Arg1, plan.Arg2); break;
                case "createdb":
                    using (var admin = Open("master")) Exec(admin, "CREATE DATABASE " + Quote(plan.Arg1) + " TEMPLATE template0 ENCODING 'UTF8' LOCALE 'C.UTF-8'");
                    using (Open(plan.Arg1)) { }
                    break;
                case "dropdb":
                    NpgsqlConnection.ClearAllPools();
                    using (var admin = Open("master")) Exec(admin, "DROP DATABASE IF EXISTS " + Quote(plan.Arg1) + " WITH (FORCE)");
                    break;
            }
            long count = 0;
            foreach (var sql in plan.Sql)
            {
                if (LogStatements) Console.Error.WriteLine("pg: " + sql);
                bool savepoint = inTran && sql != "commit" && sql != "rollback";
                if (savepoint) Exec(pg, "savepoint tsql_statement");
                try
                {
                    using (var cmd = new NpgsqlCommand(sql, pg))
                    using (var rd = cmd.ExecuteReader())
                    {
                        do
                        {
                            if (rd.FieldCount > 0) count = SendResult(rd, w, aliases);
                        } while (rd.NextResult());
                        if (plan.CurCmd != 0xC1) count = rd.RecordsAffected;
                    }
                }
                catch (PostgresException)
                {
                    if (savepoint) Exec(pg, "rollback to savepoint tsql_statement");
                    throw;
                }
                if (savepoint) Exec(pg, "release savepoint tsql_statement");
                if (sql == "begin") inTran = true;
                if (sql == "commit" || sql == "rollback") inTran = false;
            }
            if (plan.NewTable != null) PgSetup.Remember(pg, cat, plan);
            ushort status = TokenWriter.DoneMore;
            if (!nocount && plan.CurCmd != 0 && count >= 0) status |= TokenWriter.DoneCount;
            if (inTran) status |= TokenWriter.DoneInXact;
            w.Done(doneToken, status, plan.CurCmd, Math.Max(count, 0));
        }

        // Sends one result set: column types as SQL Server would give them, then the rows.
        long SendResult(NpgsqlDataReader rd, TokenWriter w, Dictionary<string, string> aliases)
        {
            int n = rd.FieldCount;
            var cols = new Column[n];
            var fixedScale = new bool[n];
            for (int i = 0; i < n; i++)
            {
                string type = rd.GetDataTypeName(i);
                var c = new Column { Name = ColumnName(rd.GetName(i), aliases), Kind = KindOf(type) };
                var m = Regex.Match(type, @"^numeric\((\d+),(\d+)\)");
                if (m.Success)
                {
                    c.Precision = byte.Parse(m.Groups[1].Value);
                    c.Scale = byte.Parse(m.Groups[2].Value);
                    fixedScale[i] = true;
                }
                cols[i] = c;
            }
            var rows = new List<object[]>();
            while (rd.Read())
            {
                var vals = new object[n];
                for (int i = 0; i < n; i++)
                {
                    if (rd.IsDBNull(i)) continue;
                    object v;
                    try { v = rd.GetValue(i); }
                    catch (InvalidCastException) { v = rd.GetFieldValue<string>(i); }
                    if (cols[i].Kind == ColKind.NVarChar && !(v is string))
                        v = v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                    if (cols[i].Kind == ColKind.Decimal && !fixedScale[i] && v is decimal d)
                        cols[i].Scale = (byte)Math.Min(Math.Max((int)cols[i].Scale, d.Scale), 20);
                    vals[i] = v;
                }
                rows.Add(vals);
            }
            w.ColMetadata(cols);
            foreach (var r in rows) w.Row(cols, r);
            return rows.Count;
        }

        static ColKind KindOf(string pgType)
        {
            if (pgType == "integer") return ColKind.Int4;
            if (pgType == "smallint") return ColKind.Int2;
            if (pgType == "bigint") return ColKind.Int8;
            if (pgType == "double precision") return ColKind.Float8;
            if (pgType == "real") return ColKind.Float4;
            if (pgType.StartsWith("numeric")) return ColKind.Decimal;
            if (pgType == "boolean") return ColKind.Bit;
            if (pgType.StartsWith("timestamp") || pgType == "date") return ColKind.DateTime;
            if (pgType == "bytea") return ColKind.Binary;
            // Every PostgreSQL type not listed above, such as text, uuid or time, is sent as
            // nvarchar. Values that SQL Server would send as uniqueidentifier or time therefore
            // arrive as strings in this stub.
            return ColKind.NVarChar;
        }

        string ColumnName(string pgName, Dictionary<string, string> aliases)
        {
            if (aliases.TryGetValue(pgName, out var a)) return a;
            if (cat.Orig.TryGetValue(pgName, out var o)) return o;
            if (pgName == "?column?" || pgName.StartsWith("tsql_")) return "";
            return pgName;
        }

        // ---------- RESTORE DATABASE: a fresh PostgreSQL database from a T-SQL script ----------

        void Restore(string name, string path)
        {
            string db = PgName(name);
            if (db == "postgres") throw new SqlError("RESTORE of master is not supported.", 3101);
            // The backup device is read as a text T-SQL script split at GO lines, not as a SQL
            // Server backup file. A path that does not exist is tried again with ".sql" appended.
            if (!File.Exists(path) && File.Exists(path + ".sql")) path += ".sql";
            if (!File.Exists(path)) throw new SqlError("Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.).", 3201);
            string script = File.ReadAllText(path);   // UTF-8 unless the file has a byte order mark

            NpgsqlConnection.ClearAllPools();
            using (var admin = Open("master"))
            {
                Exec(admin, "DROP DATABASE IF EXISTS " + Quote(db) + " WITH (FORCE)");
                Exec(admin, "CREATE DATABASE " + Quote(db) + " TEMPLATE template0 ENCODING 'UTF8' LOCALE 'C.UTF-8'");
            }
            using (var conn = Open(db))
            {
                var rcat = new Catalog();
                var tr = new Translator(rcat, null, null);
                foreach (var chunk in Regex.Split(script, @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    foreach (var stmt in Lexer.Split(Lexer.Lex(chunk)))
                    {
                        string text = string.Join(" ", stmt);
                        try
                        {
                            var plan = tr.Translate(stmt);
                            if (plan.Special != null && plan.Special != "ignore" && plan.Special != "nocount-on" &&
                                plan.Special != "nocount-off" && plan.Special != "identity-off")
                                throw new SqlError("not allowed inside a restore script");
                            foreach (var sql in plan.Sql)
                            {
                                if (LogStatements) Console.Error.WriteLine("pg: " + sql);
                                Exec(conn, sql);
                            }
                            if (plan.NewTable != null) PgSetup.Remember(conn, rcat, plan);
                        }
                        catch (Exception e) when (e is SqlError || e is NpgsqlException)
                        {
                            string msg = e is PostgresException pe ? pe.MessageText : e.Message;
                            if (text.Length > 300) text = text.Substring(0, 300) + " ...";
                            throw new SqlError("RESTORE DATABASE is terminating abnormally. Statement failed: " + text + " -- " + msg, 3013);
                        }
                    }
                }
                Exec(conn, "SELECT tsql_resync(NULL)");
            }
            NpgsqlConnection.ClearAllPools();
        }
    }
}
