// Stand-in for SQL Server: reads the client's TDS messages (LOGIN7, SQLBatch, RPC, Transaction Manager, bulk load rows).
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;

namespace SqlServerStandIn.Tds
{
    /// <summary>A parameter or column as it came over the wire: its TDS type token, length, scale and collation.</summary>
    sealed class WireType
    {
        public byte Token;
        public int Length;
        public byte Scale;
        public bool Plp;
        public bool Unicode;
        public int[] DefaultColumns;
        public List<WireType> TvpColumns;
        public ResultColumn Column;
    }

    /// <summary>An RPC request: procedure (by id or name) and its parameters in order.</summary>
    sealed class RpcCall
    {
        public int ProcId;
        public string Name;
        public List<ParameterValue> Parameters = new List<ParameterValue>();
    }

    sealed class TdsReader
    {
        static readonly Encoding Ansi;
        static TdsReader()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(1252);
        }
        public static Encoding AnsiEncoding => Ansi;

        readonly byte[] data;
        int pos;
        public TdsReader(byte[] data) { this.data = data; }
        public bool End => pos >= data.Length;

        public byte Byte() => data[pos++];
        public byte Peek() => data[pos];
        public ushort UInt16() { var v = BitConverter.ToUInt16(data, pos); pos += 2; return v; }
        public int Int32() { var v = BitConverter.ToInt32(data, pos); pos += 4; return v; }
        public uint UInt32() { var v = BitConverter.ToUInt32(data, pos); pos += 4; return v; }
        public long Int64() { var v = BitConverter.ToInt64(data, pos); pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(data, pos, b, 0, n); pos += n; return b; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(data, pos, chars * 2); pos += chars * 2; return s; }
        public string BVarChar() => Unicode(Byte());
        public string UsVarChar() => Unicode(UInt16());
        public string Rest() => Encoding.Unicode.GetString(data, pos, data.Length - pos);

        /// <summary>ALL_HEADERS (TDS 7.2+) before a batch, RPC or Transaction Manager request: skipped.</summary>
        public void SkipAllHeaders() => pos += BitConverter.ToInt32(data, pos);

        // ---- LOGIN7 ----
        public sealed class Login
        {
            public uint TdsVersion;
            public int PacketSize;
            public string User, Password, AppName, Database;
        }

        public Login ReadLogin()
        {
            var l = new Login { TdsVersion = BitConverter.ToUInt32(data, 4), PacketSize = BitConverter.ToInt32(data, 8) };
            string Field(int at) => Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, at), BitConverter.ToUInt16(data, at + 2) * 2);
            l.User = Field(40);
            var pw = new byte[BitConverter.ToUInt16(data, 46) * 2];
            for (int i = 0, at = BitConverter.ToUInt16(data, 44); i < pw.Length; i++)
            {
                int b = data[at + i] ^ 0xA5;
                pw[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
            }
            l.Password = Encoding.Unicode.GetString(pw);
            l.AppName = Field(48);
            l.Database = Field(68);
            return l;
        }

        // ---- RPC ----
        public List<RpcCall> ReadRpcCalls()
        {
            var calls = new List<RpcCall>();
            while (!End)
            {
                var call = new RpcCall();
                int nameLength = UInt16();
                if (nameLength == 0xFFFF) call.ProcId = UInt16();
                else call.Name = Unicode(nameLength);
                UInt16(); // option flags (recompile, no metadata)
                while (!End && Peek() < 0x80)
                {
                    var p = new ParameterValue { Name = BVarChar() };
                    byte status = Byte();
                    p.IsOutput = (status & 0x01) != 0;
                    var type = ReadTypeInfo(false);
                    p.Type = type.Column;
                    p.Value = ReadValue(type, false);
                    if ((status & 0x02) != 0 && p.Value == DBNull.Value) p.Value = null; // DEFAULT
                    call.Parameters.Add(p);
                }
                calls.Add(call);
                if (!End) Byte(); // batch separator 0x80/0xFF/0xFE
            }
            return calls;
        }

        // ---- TYPE_INFO ----
        public WireType ReadTypeInfo(bool withTableName)
        {
            var t = new WireType { Token = Byte() };
            var c = t.Column = new ResultColumn();
            switch (t.Token)
            {
                case 0x30: Fixed(c, typeof(byte), "tinyint", 1, t); break;
                case 0x32: Fixed(c, typeof(bool), "bit", 1, t); break;
                case 0x34: Fixed(c, typeof(short), "smallint", 2, t); break;
                case 0x38: Fixed(c, typeof(int), "int", 4, t); break;
                case 0x7F: Fixed(c, typeof(long), "bigint", 8, t); break;
                case 0x3B: Fixed(c, typeof(float), "real", 4, t); break;
                case 0x3E: Fixed(c, typeof(double), "float", 8, t); break;
                case 0x7A: Fixed(c, typeof(decimal), "smallmoney", 4, t); break;
                case 0x3C: Fixed(c, typeof(decimal), "money", 8, t); break;
                case 0x3A: Fixed(c, typeof(DateTime), "smalldatetime", 4, t); break;
                case 0x3D: Fixed(c, typeof(DateTime), "datetime", 8, t); break;
                case 0x26:
                    t.Length = Byte();
                    c.ClrType = t.Length == 1 ? typeof(byte) : t.Length == 2 ? typeof(short) : t.Length == 4 ? typeof(int) : typeof(long);
                    c.SqlTypeName = t.Length == 1 ? "tinyint" : t.Length == 2 ? "smallint" : t.Length == 4 ? "int" : "bigint";
                    break;
                case 0x68: t.Length = Byte(); c.ClrType = typeof(bool); c.SqlTypeName = "bit"; break;
                case 0x6A: case 0x6C: case 0x37: case 0x3F:
                    t.Length = Byte(); c.Precision = Byte(); c.Scale = t.Scale = Byte();
                    c.ClrType = typeof(decimal); c.SqlTypeName = t.Token == 0x6C || t.Token == 0x3F ? "numeric" : "decimal";
                    break;
                case 0x6D: t.Length = Byte(); c.ClrType = t.Length == 4 ? typeof(float) : typeof(double); c.SqlTypeName = t.Length == 4 ? "real" : "float"; break;
                case 0x6E: t.Length = Byte(); c.ClrType = typeof(decimal); c.SqlTypeName = t.Length == 4 ? "smallmoney" : "money"; break;
                case 0x6F: t.Length = Byte(); c.ClrType = typeof(DateTime); c.SqlTypeName = t.Length == 4 ? "smalldatetime" : "datetime"; break;
                case 0x24: t.Length = Byte(); c.ClrType = typeof(Guid); c.SqlTypeName = "uniqueidentifier"; break;
                case 0x28: c.ClrType = typeof(DateTime); c.SqlTypeName = "date"; break;
                case 0x29: c.Scale = t.Scale = Byte(); c.ClrType = typeof(TimeSpan); c.SqlTypeName = "time"; break;
                case 0x2A: c.Scale = t.Scale = Byte(); c.ClrType = typeof(DateTime); c.SqlTypeName = "datetime2"; break;
                case 0x2B: c.Scale = t.Scale = Byte(); c.ClrType = typeof(DateTimeOffset); c.SqlTypeName = "datetimeoffset"; break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    t.Length = UInt16(); t.Plp = t.Length == 0xFFFF; Bytes(5); // collation
                    t.Unicode = t.Token == 0xE7 || t.Token == 0xEF;
                    c.SqlTypeName = t.Token == 0xA7 ? "varchar" : t.Token == 0xAF ? "char" : t.Token == 0xE7 ? "nvarchar" : "nchar";
                    c.MaxLength = t.Plp ? -1 : t.Unicode ? t.Length / 2 : t.Length;
                    break;
                case 0x27: case 0x2F: t.Length = Byte(); Bytes(5); c.SqlTypeName = t.Token == 0x27 ? "varchar" : "char"; c.MaxLength = t.Length; break;
                case 0xA5: case 0xAD:
                    t.Length = UInt16(); t.Plp = t.Length == 0xFFFF;
                    c.ClrType = typeof(byte[]); c.SqlTypeName = t.Token == 0xA5 ? "varbinary" : "binary"; c.MaxLength = t.Plp ? -1 : t.Length;
                    break;
                case 0x25: case 0x2D: t.Length = Byte(); c.ClrType = typeof(byte[]); c.SqlTypeName = t.Token == 0x25 ? "varbinary" : "binary"; c.MaxLength = t.Length; break;
                case 0x23: case 0x63: case 0x22:
                    t.Length = Int32();
                    if (t.Token != 0x22) Bytes(5);
                    t.Unicode = t.Token == 0x63;
                    c.ClrType = t.Token == 0x22 ? typeof(byte[]) : typeof(string);
                    c.SqlTypeName = t.Token == 0x23 ? "text" : t.Token == 0x63 ? "ntext" : "image";
                    if (withTableName) for (int parts = Byte(); parts > 0; parts--) UsVarChar();
                    break;
                case 0xF1:
                    if (Byte() != 0) { BVarChar(); BVarChar(); UsVarChar(); }
                    t.Plp = t.Unicode = true; c.SqlTypeName = "xml";
                    break;
                case 0xF3:
                    BVarChar(); var schema = BVarChar(); var name = BVarChar();
                    c.ClrType = typeof(TableValue); c.SqlTypeName = schema.Length > 0 ? schema + "." + name : name;
                    ReadTvpColumns(t);
                    break;
                default: throw new NotSupportedException($"TDS type 0x{t.Token:X2} is not supported.");
            }
            return t;
        }

        static void Fixed(ResultColumn c, Type clr, string name, int length, WireType t)
        {
            c.ClrType = clr; c.SqlTypeName = name; c.Nullable = false; t.Length = -length;
        }

        void ReadTvpColumns(WireType t)
        {
            t.TvpColumns = new List<WireType>();
            var defaults = new List<int>();
            int count = UInt16();
            if (count == 0xFFFF) count = 0;
            for (int i = 0; i < count; i++)
            {
                Int32(); // user type
                int flags = UInt16();
                var col = ReadTypeInfo(false);
                col.Column.Name = BVarChar();
                if ((flags & 0x0200) != 0) defaults.Add(i);
                t.TvpColumns.Add(col);
            }
            t.DefaultColumns = defaults.ToArray();
            while (Peek() != 0x00) // TVP_ORDER_UNIQUE (0x10), TVP_COLUMN_ORDERING (0x11)
            {
                byte token = Byte();
                int n = UInt16();
                pos += n * (token == 0x10 ? 3 : 2);
            }
            Byte();
        }

        // ---- values ----
        /// <summary>A value of the given type; <paramref name="inRow"/> for ROW tokens (text/ntext/image carry a text pointer there).</summary>
        public object ReadValue(WireType t, bool inRow)
        {
            var c = t.Column;
            switch (t.Token)
            {
                case 0xF3: return ReadTvpRows(t);
                case 0x28:
                    return Byte() == 0 ? DBNull.Value : (object)DateFromDays(Int24());
                case 0x29: case 0x2A: case 0x2B:
                {
                    int len = Byte();
                    if (len == 0) return DBNull.Value;
                    int timeLength = t.Scale <= 2 ? 3 : t.Scale <= 4 ? 4 : 5;
                    long units = 0;
                    for (int i = 0; i < timeLength; i++) units |= (long)Byte() << (8 * i);
                    var time = TimeSpan.FromTicks(units * Pow10(7 - t.Scale));
                    if (t.Token == 0x29) return time;
                    var date = DateFromDays(Int24()) + time;
                    if (t.Token == 0x2A) return date;
                    var offset = TimeSpan.FromMinutes((short)UInt16());
                    return new DateTimeOffset(DateTime.SpecifyKind(date + offset, DateTimeKind.Unspecified), offset);
                }
            }
            if (t.Plp) return PlpToValue(t, ReadPlp());
            if (t.Length < 0) return Scalar(t, -t.Length);
            switch (t.Token)
            {
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    int len = UInt16();
                    return len == 0xFFFF ? DBNull.Value : Blob(t, Bytes(len));
                }
                case 0x23: case 0x63: case 0x22:
                {
                    if (inRow)
                    {
                        int ptr = Byte();
                        if (ptr == 0) return DBNull.Value;
                        pos += ptr + 8;
                    }
                    int len = Int32();
                    return len < 0 ? DBNull.Value : Blob(t, Bytes(len));
                }
                default:
                {
                    int len = Byte();
                    if (len == 0) return DBNull.Value;
                    return t.Token == 0x27 || t.Token == 0x2F || t.Token == 0x25 || t.Token == 0x2D ? Blob(t, Bytes(len)) : Scalar(t, len);
                }
            }
        }

        object Scalar(WireType t, int len)
        {
            switch (t.Column.SqlTypeName)
            {
                case "tinyint": return Byte();
                case "smallint": return (short)UInt16();
                case "int": return Int32();
                case "bigint": return Int64();
                case "bit": return Byte() != 0;
                case "real": { var v = BitConverter.ToSingle(data, pos); pos += 4; return v; }
                case "float": { var v = BitConverter.ToDouble(data, pos); pos += 8; return v; }
                case "smallmoney": return Int32() / 10000m;
                case "money": { long hi = Int32(); long lo = UInt32(); return ((hi << 32) | lo) / 10000m; }
                case "smalldatetime": { int days = UInt16(); int minutes = UInt16(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(minutes); }
                case "datetime":
                {
                    int days = Int32(); long ticks = UInt32();
                    return new DateTime(1900, 1, 1).AddDays(days).AddTicks((ticks * 10_000_000 + 150) / 300);
                }
                case "uniqueidentifier": return new Guid(Bytes(16));
                case "decimal": case "numeric":
                {
                    bool positive = Byte() != 0;
                    var parts = new int[4];
                    for (int i = 0; i < (len - 1) / 4; i++) parts[i] = Int32();
                    return new SqlDecimal(t.Column.Precision, t.Column.Scale, positive, parts).Value;
                }
            }
            throw new NotSupportedException($"TDS type 0x{t.Token:X2} is not supported.");
        }

        object Blob(WireType t, byte[] bytes)
        {
            if (t.Column.ClrType == typeof(byte[])) return bytes;
            return t.Unicode ? Encoding.Unicode.GetString(bytes) : Ansi.GetString(bytes);
        }

        byte[] ReadPlp()
        {
            ulong total = (ulong)Int64();
            if (total == ulong.MaxValue) return null;
            var chunks = new List<byte>();
            for (int n; (n = Int32()) != 0;) chunks.AddRange(Bytes(n));
            return chunks.ToArray();
        }

        object PlpToValue(WireType t, byte[] bytes)
        {
            if (bytes == null) return DBNull.Value;
            if (t.Token == 0xF1 && bytes.Length >= 2 && bytes[0] == 0xFF && bytes[1] == 0xFE) return Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2);
            return Blob(t, bytes);
        }

        TableValue ReadTvpRows(WireType t)
        {
            var value = new TableValue { TypeName = t.Column.SqlTypeName, Columns = t.TvpColumns.ConvertAll(c => c.Column) };
            while (Byte() == 0x01)
            {
                var row = new object[t.TvpColumns.Count];
                for (int i = 0; i < row.Length; i++)
                    row[i] = Array.IndexOf(t.DefaultColumns, i) >= 0 ? DBNull.Value : ReadValue(t.TvpColumns[i], false);
                value.Rows.Add(row);
            }
            return value;
        }

        int Int24() { int v = data[pos] | data[pos + 1] << 8 | data[pos + 2] << 16; pos += 3; return v; }
        static DateTime DateFromDays(int days) => DateTime.MinValue.AddDays(days);
        static long Pow10(int n) { long v = 1; while (n-- > 0) v *= 10; return v; }

        // ---- bulk load (packet type 7): COLMETADATA, ROWs, DONE ----
        public TableValue ReadBulkRows(string table)
        {
            var rows = new TableValue { TypeName = table };
            var types = new List<WireType>();
            while (!End)
            {
                byte token = Byte();
                if (token == 0x81)
                {
                    int count = UInt16();
                    if (count == 0xFFFF) count = 0;
                    for (int i = 0; i < count; i++)
                    {
                        Int32(); // user type
                        int flags = UInt16();
                        var t = ReadTypeInfo(true);
                        t.Column.Name = BVarChar();
                        t.Column.Nullable = (flags & 1) != 0;
                        types.Add(t);
                    }
                    rows.Columns = types.ConvertAll(t => t.Column);
                }
                else if (token == 0xD1)
                {
                    var row = new object[types.Count];
                    for (int i = 0; i < row.Length; i++) row[i] = ReadValue(types[i], true);
                    rows.Rows.Add(row);
                }
                else break; // DONE
            }
            return rows;
        }
    }
}
