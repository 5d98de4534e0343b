// Stand-in for Microsoft SQL Server, written for this project: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and hands every statement on to PostgreSQL.
// This file: TDS packets (MS-TDS 2.2.3) and the tokens of a server response (MS-TDS 2.2.7).
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    static class PacketType
    {
        public const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06,
            TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
    }

    class TdsStream
    {
        readonly Stream s;
        public int PacketSize = 4096;
        byte packetId = 1;

        public TdsStream(Stream stream) { s = stream; }

        // One message: the payloads of packets up to the one marked end-of-message.
        public bool Read(out byte type, out byte status, out byte[] payload)
        {
            type = 0; status = 0; payload = null;
            var ms = new MemoryStream();
            bool first = true;
            while (true)
            {
                var h = ReadExact(8);
                if (h == null) return false;
                int len = (h[2] << 8) | h[3];
                var body = ReadExact(len - 8);
                if (body == null) return false;
                if (first) { type = h[0]; status = h[1]; first = false; }
                ms.Write(body, 0, body.Length);
                if ((h[1] & 0x01) != 0) break;
            }
            payload = ms.ToArray();
            return true;
        }

        byte[] ReadExact(int n)
        {
            var b = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = s.Read(b, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return b;
        }

        // Sends a message, cut into packets of the negotiated size.
        public void Send(byte type, byte[] data)
        {
            int max = PacketSize - 8, off = 0;
            var ms = new MemoryStream();
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                int len = n + 8;
                ms.WriteByte(type);
                ms.WriteByte((byte)(last ? 0x01 : 0x00));
                ms.WriteByte((byte)(len >> 8));
                ms.WriteByte((byte)len);
                // Every packet carries the fixed SPID 0x0033, where SQL Server writes the
                // session's own id.
                ms.WriteByte(0); ms.WriteByte(0x33);    // SPID
                ms.WriteByte(packetId++);
                ms.WriteByte(0);
                ms.Write(data, off, n);
                off += n;
            } while (off < data.Length);
            var all = ms.ToArray();
            s.Write(all, 0, all.Length);
            s.Flush();
        }
    }

    // Kinds of result columns we send.
    enum ColKind { Int2, Int4, Int8, Float4, Float8, Decimal, Bit, DateTime, Binary, NVarChar }

    class Column
    {
        public string Name;
        public ColKind Kind;
        public byte Precision = 38, Scale;
    }

    // Little-endian writer for the token stream of one reply.
    class TokenWriter
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneInXact = 0x04, DoneCount = 0x10, DoneAttn = 0x20;

        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, sort id 0.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        readonly MemoryStream ms = new MemoryStream();

        public byte[] ToArray() => ms.ToArray();

        public void U8(int v) => ms.WriteByte((byte)v);
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void U32(uint v) { U16((int)(v & 0xFFFF)); U16((int)(v >> 16)); }
        public void U64(ulong v) { U32((uint)v); U32((uint)(v >> 32)); }
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void BVarChar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        // A token whose body starts with its own USHORT length.
        void WithLength(byte token, Action<TokenWriter> body)
        {
            var inner = new TokenWriter();
            body(inner);
            var b = inner.ToArray();
            U8(token);
            U16(b.Length);
            Bytes(b);
        }

        public void EnvChange(byte type, string newValue, string oldValue) =>
            WithLength(0xE3, w => { w.U8(type); w.BVarChar(newValue); w.BVarChar(oldValue); });

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue) =>
            WithLength(0xE3, w => { w.U8(type); w.U8(newValue.Length); w.Bytes(newValue); w.U8(oldValue.Length); w.Bytes(oldValue); });

        /// <summary>
        /// The interface, the product name "Microsoft SQL Server" and version 16.0.1000 are always
        /// reported as given here, whatever answers behind it, where SQL Server reports its own
        /// build.
        /// </summary>
        public void LoginAck(uint tdsVersion) =>
            WithLength(0xAD, w =>
            {
                w.U8(1);                                   // interface: SQL_TSQL
                w.U8((int)(tdsVersion >> 24)); w.U8((int)(tdsVersion >> 16)); w.U8((int)(tdsVersion >> 8)); w.U8((int)tdsVersion);
                w.BVarChar("Microsoft SQL Server");
                w.U8(16); w.U8(0); w.U8(0x03); w.U8(0xE8); // version 16.0.1000
            });

        /// <summary>
        /// State is always 1, the server name always SqlServerStandIn and the procedure name empty,
        /// where SQL Server fills these from the instance and the failing statement; messages over
        /// 4000 characters are cut.
        /// </summary>
        public void Error(int number, string message, byte severity = 16, int line = 1) =>
            WithLength(0xAA, w =>
            {
                w.U32((uint)number);
                w.U8(1);                                   // state
                w.U8(severity);
                if (message.Length > 4000) message = message.Substring(0, 4000);
                w.UsVarChar(message);
                w.BVarChar("SqlServerStandIn");
                w.BVarChar("");
                w.U32((uint)line);
            });

        public void Done(byte token, ushort status, ushort curCmd, long rows)
        {
            U8(token);
            U16(status);
            U16(curCmd);
            U64((ulong)rows);
        }

        public void ReturnStatus(int v) { U8(0x79); U32((uint)v); }

        /// <summary>
        /// Every column is marked nullable with user type 0, and text and binary always go out as
        /// nvarchar(max) and varbinary(max) PLP streams, where SQL Server sends each column's
        /// declared type and nullability.
        /// </summary>
        public void ColMetadata(Column[] cols)
        {
            U8(0x81);
            U16(cols.Length);
            foreach (var c in cols)
            {
                U32(0);          // user type
                U16(0x0001);     // nullable
                switch (c.Kind)
                {
                    case ColKind.Int2: U8(0x26); U8(2); break;
                    case ColKind.Int4: U8(0x26); U8(4); break;
                    case ColKind.Int8: U8(0x26); U8(8); break;
                    case ColKind.Float4: U8(0x6D); U8(4); break;
                    case ColKind.Float8: U8(0x6D); U8(8); break;
                    case ColKind.Decimal: U8(0x6A); U8(17); U8(c.Precision); U8(c.Scale); break;
                    case ColKind.Bit: U8(0x68); U8(1); break;
                    case ColKind.DateTime: U8(0x6F); U8(8); break;
                    case ColKind.Binary: U8(0xA5); U16(0xFFFF); break;
                    default: U8(0xE7); U16(0xFFFF); Bytes(Collation); break;   // nvarchar(max)
                }
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
        }

        public void Row(Column[] cols, object[] values)
        {
            U8(0xD1);
            for (int i = 0; i < cols.Length; i++) Value(cols[i], values[i]);
        }

        void Value(Column c, object v)
        {
            bool plp = c.Kind == ColKind.Binary || c.Kind == ColKind.NVarChar;
            if (v == null || v is DBNull)
            {
                if (plp) U64(ulong.MaxValue); else U8(0);
                return;
            }
            switch (c.Kind)
            {
                case ColKind.Int2: U8(2); U16(Convert.ToInt16(v)); break;
                case ColKind.Int4: U8(4); U32((uint)Convert.ToInt32(v)); break;
                case ColKind.Int8: U8(8); U64((ulong)Convert.ToInt64(v)); break;
                case ColKind.Float4: U8(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(v))); break;
                case ColKind.Float8: U8(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case ColKind.Bit: U8(1); U8(Convert.ToBoolean(v) ? 1 : 0); break;
                case ColKind.Decimal:
                    {
                        decimal d = Convert.ToDecimal(v);
                        string digits = Math.Abs(d).ToString("F" + c.Scale, CultureInfo.InvariantCulture).Replace(".", "");
                        var mag = BigInteger.Parse(digits, CultureInfo.InvariantCulture).ToByteArray();
                        U8(17);
                        U8(d < 0 ? 0 : 1);
                        var b16 = new byte[16];
                        Array.Copy(mag, b16, Math.Min(mag.Length, 16));
                        Bytes(b16);
                        break;
                    }
                case ColKind.DateTime:
                    {
                        // A DateOnly value also goes out as datetime, unlike SQL Server, which
                        // sends a date column with the date type.
                        DateTime dt = v is DateTime x ? x : v is DateOnly d0 ? d0.ToDateTime(TimeOnly.MinValue) : Convert.ToDateTime(v);
                        int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                        long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        U8(8); U32((uint)days); U32((uint)ticks);
                        break;
                    }
                default:
                    {
                        byte[] b = v as byte[] ?? Encoding.Unicode.GetBytes(v.ToString());
                        U64((ulong)b.Length);
                        if (b.Length > 0) { U32((uint)b.Length); Bytes(b); }
                        U32(0);
                        break;
                    }
            }
        }
    }
}
