// Stand-in for Microsoft SQL Server, written for this project: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and hands every statement on to PostgreSQL.
// This file: RPC parameter values (TYPE_INFO + value, MS-TDS 2.2.5) and their SQL literals.
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    static class Params
    {
        // Reads one typed value: null, string, long, double, decimal, bool, DateTime, Guid or byte[].
        public static object Read(byte[] p, ref int pos)
        {
            byte type = p[pos++];
            switch (type)
            {
                case 0x1F: return null;                                         // NULL
                case 0x30: return (long)p[pos++];                               // tinyint
                case 0x32: return p[pos++] != 0;                                // bit
                case 0x34: { long v = BitConverter.ToInt16(p, pos); pos += 2; return v; }
                case 0x38: { long v = BitConverter.ToInt32(p, pos); pos += 4; return v; }
                case 0x7F: { long v = BitConverter.ToInt64(p, pos); pos += 8; return v; }
                case 0x3B: { double v = BitConverter.ToSingle(p, pos); pos += 4; return v; }
                case 0x3E: { double v = BitConverter.ToDouble(p, pos); pos += 8; return v; }
                case 0x3D: { var v = DateTime8(p, pos); pos += 8; return v; }
                case 0x3A: { var v = DateTime4(p, pos); pos += 4; return v; }
                case 0x3C: { var v = Money8(p, pos); pos += 8; return v; }
                case 0x7A: { decimal v = BitConverter.ToInt32(p, pos) / 10000m; pos += 4; return v; }

                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:   // INTN BITN FLTN MONEYN DATETIMN GUID
                    {
                        pos++;                      // max length
                        int len = p[pos++];
                        int at = pos;
                        pos += len;
                        if (len == 0) return null;
                        switch (type)
                        {
                            case 0x26:
                                return len == 1 ? p[at] : len == 2 ? BitConverter.ToInt16(p, at) : len == 4 ? BitConverter.ToInt32(p, at) : BitConverter.ToInt64(p, at);
                            case 0x68: return p[at] != 0;
                            case 0x6D: return len == 4 ? BitConverter.ToSingle(p, at) : BitConverter.ToDouble(p, at);
                            case 0x6E: return len == 4 ? BitConverter.ToInt32(p, at) / 10000m : Money8(p, at);
                            case 0x6F: return len == 4 ? DateTime4(p, at) : DateTime8(p, at);
                            default: { var g = new byte[16]; Array.Copy(p, at, g, 0, 16); return new Guid(g); }
                        }
                    }
                case 0x6A: case 0x6C:                                           // DECIMALN NUMERICN
                    {
                        pos++;                      // max length
                        pos++;                      // precision
                        int scale = p[pos++];
                        int len = p[pos++];
                        int at = pos;
                        pos += len;
                        if (len == 0) return null;
                        var mag = new byte[len];        // little-endian magnitude, plus a 0 byte to keep it positive
                        Array.Copy(p, at + 1, mag, 0, len - 1);
                        var value = new BigInteger(mag);
                        // The cast throws OverflowException once the value or 10^scale passes the
                        // .NET decimal range (about 7.9e28), so beyond 28 digits or with a scale
                        // above 28, whereas SQL Server's decimal takes up to 38 digits.
                        decimal d = (decimal)value / (decimal)BigInteger.Pow(10, scale);
                        return p[at] == 1 ? d : -d;
                    }
                case 0x28:                                                      // DATE
                    {
                        int len = p[pos++];
                        if (len == 0) return null;
                        int days = p[pos] | (p[pos + 1] << 8) | (p[pos + 2] << 16);
                        pos += 3;
                        return new DateTime(1, 1, 1).AddDays(days);
                    }
                case 0x29: case 0x2A: case 0x2B:                                // TIME DATETIME2 DATETIMEOFFSET
                    {
                        int scale = p[pos++];
                        int len = p[pos++];
                        int at = pos;
                        pos += len;
                        if (len == 0) return null;
                        // The last two bytes of a datetimeoffset, its offset in minutes, are
                        // skipped, so the value returned is its UTC date and time with no offset,
                        // where SQL Server keeps the offset.
                        int timeLen = type == 0x29 ? len : type == 0x2A ? len - 3 : len - 5;
                        long units = 0;
                        for (int i = timeLen - 1; i >= 0; i--) units = (units << 8) | p[at + i];
                        long ticks = units * (long)Math.Pow(10, 7 - scale);
                        if (type == 0x29) return new TimeSpan(ticks).ToString();
                        int days = p[at + timeLen] | (p[at + timeLen + 1] << 8) | (p[at + timeLen + 2] << 16);
                        return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:    // (n)(var)char, (var)binary
                    {
                        int max = p[pos] | (p[pos + 1] << 8);
                        pos += 2;
                        byte[] collation = null;
                        if (type != 0xA5 && type != 0xAD) { collation = new byte[5]; Array.Copy(p, pos, collation, 0, 5); pos += 5; }
                        byte[] data;
                        if (max == 0xFFFF) data = ReadPlp(p, ref pos);
                        else
                        {
                            int len = p[pos] | (p[pos + 1] << 8);
                            pos += 2;
                            if (len == 0xFFFF) return null;
                            data = new byte[len];
                            Array.Copy(p, pos, data, 0, len);
                            pos += len;
                        }
                        if (data == null) return null;
                        if (collation == null) return data;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Decode(data, collation);
                    }
                case 0x23: case 0x63: case 0x22:                                // TEXT NTEXT IMAGE
                    {
                        pos += 4;                   // max length
                        byte[] collation = null;
                        if (type != 0x22) { collation = new byte[5]; Array.Copy(p, pos, collation, 0, 5); pos += 5; }
                        int len = BitConverter.ToInt32(p, pos);
                        pos += 4;
                        if (len < 0) return null;
                        var data = new byte[len];
                        Array.Copy(p, pos, data, 0, len);
                        pos += len;
                        if (type == 0x22) return data;
                        return type == 0x63 ? Encoding.Unicode.GetString(data) : Decode(data, collation);
                    }
            }
            // Other type bytes, such as xml, sql_variant, a CLR user-defined type or a
            // table-valued parameter, all of which SQL Server accepts in RPC calls, stop the read
            // with this exception.
            throw new InvalidDataException("parameter type 0x" + type.ToString("X2") + " is not supported");
        }

        static byte[] ReadPlp(byte[] p, ref int pos)
        {
            ulong total = BitConverter.ToUInt64(p, pos);
            pos += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = BitConverter.ToInt32(p, pos);
                pos += 4;
                if (chunk == 0) break;
                ms.Write(p, pos, chunk);
                pos += chunk;
            }
            return ms.ToArray();
        }

        // Single-byte strings are in the code page of their collation's locale.
        static string Decode(byte[] data, byte[] collation)
        {
            if ((collation[3] & 0x04) != 0) return Encoding.UTF8.GetString(data);
            int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
            int codePage;
            // Only these Chinese, Japanese and Korean locale ids get their own code page; any
            // other locale is read as 1252, where SQL Server uses, for instance, 1251 for a
            // Cyrillic collation.
            switch (lcid & 0xFFFF)
            {
                case 0x0804: case 0x1004: codePage = 936; break;
                case 0x0404: case 0x0C04: case 0x1404: codePage = 950; break;
                case 0x0411: codePage = 932; break;
                case 0x0412: codePage = 949; break;
                default: codePage = 1252; break;
            }
            return Encoding.GetEncoding(codePage).GetString(data);
        }

        static DateTime DateTime8(byte[] p, int at)
        {
            int days = BitConverter.ToInt32(p, at);
            uint ticks300 = BitConverter.ToUInt32(p, at + 4);
            return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks300 * 10 / 3.0));
        }

        static DateTime DateTime4(byte[] p, int at) =>
            new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(p, at)).AddMinutes(BitConverter.ToUInt16(p, at + 2));

        static decimal Money8(byte[] p, int at)
        {
            long v = ((long)BitConverter.ToInt32(p, at) << 32) | BitConverter.ToUInt32(p, at + 4);
            return v / 10000m;
        }

        // The value as a PostgreSQL literal, put in the statement where the @name was.
        public static string Literal(object v)
        {
            switch (v)
            {
                case null: return "NULL";
                case string s: return Translator.Literal(s);
                case bool b: return b ? "1" : "0";
                case byte[] bytes: return "'\\x" + Convert.ToHexString(bytes) + "'::bytea";
                // Only milliseconds are written, so a datetime2 or datetimeoffset parameter loses
                // any finer digits here, where SQL Server keeps them down to 100 nanoseconds.
                case DateTime dt: return "'" + dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
                case Guid g: return "'" + g + "'";
                case double d:
                    if (double.IsNaN(d) || double.IsInfinity(d)) return "'" + d.ToString(CultureInfo.InvariantCulture) + "'::float8";
                    return Signed(d.ToString("R", CultureInfo.InvariantCulture));
                case float f: return Signed(((double)f).ToString("R", CultureInfo.InvariantCulture));
                default: return Signed(Convert.ToString(v, CultureInfo.InvariantCulture));
            }
        }

        // Negative numbers go in parentheses so "x-@p" does not become a "--" comment.
        static string Signed(string s) => s.StartsWith("-") ? "(" + s + ")" : s;
    }
}
