// Stand-in for SQL Server: writes the server's TDS tokens (result sets, row counts, errors, output parameters, ENVCHANGE) in packets.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SqlServerStandIn.Tds
{
    sealed class TdsWriter : IResultSink
    {
        /// <summary>SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, ignore case/kana/width, sort id 52 (code page 1252).</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public const string ServerName = "SQLSTANDIN";

        readonly Stream stream;
        readonly MemoryStream buffer = new MemoryStream();
        readonly BinaryWriter w;
        public int PacketSize = 4096;
        public uint TdsVersion = 0x74000004;
        byte packetId;

        // state of the request being answered
        bool inProc, errorSeen;
        List<ResultColumn> columns;
        List<object[]> rows;
        public long AnnouncedTransaction;
        public bool Committing;
        public int? ReturnStatusValue;
        public readonly List<ParameterValue> Outputs = new List<ParameterValue>();

        public TdsWriter(Stream stream) { this.stream = stream; w = new BinaryWriter(buffer, Encoding.Unicode); }

        public bool V72 => TdsVersion >= 0x72000000;

        // ---- packets ----
        /// <summary>Starts the answer to a request: batch (DONE tokens) or RPC (DONEINPROC, DONEPROC).</summary>
        public void BeginRequest(bool rpc)
        {
            inProc = rpc; errorSeen = false; columns = null; rows = null; Committing = false;
            ReturnStatusValue = null; Outputs.Clear();
        }

        void FlushFull()
        {
            int payload = PacketSize - 8;
            if (buffer.Length <= payload) return;
            var all = buffer.ToArray();
            int sent = 0;
            while (all.Length - sent > payload) { SendPacket(all, sent, payload, false); sent += payload; }
            buffer.SetLength(0);
            buffer.Write(all, sent, all.Length - sent);
        }

        /// <summary>Sends what is buffered as the message's last packet(s).</summary>
        public void EndMessage()
        {
            FlushFull();
            var rest = buffer.ToArray();
            buffer.SetLength(0);
            SendPacket(rest, 0, rest.Length, true);
            stream.Flush();
            packetId = 0;
        }

        void SendPacket(byte[] data, int offset, int count, bool last)
        {
            var header = new byte[8 + count];
            header[0] = 0x04;
            header[1] = (byte)(last ? 1 : 0);
            header[2] = (byte)((count + 8) >> 8); header[3] = (byte)(count + 8);
            header[6] = ++packetId;
            Buffer.BlockCopy(data, offset, header, 8, count);
            stream.Write(header, 0, header.Length);
        }

        /// <summary>A PRELOGIN answer: version, no encryption, no instance, no MARS.</summary>
        public void PreLogin()
        {
            var options = new (byte token, byte[] value)[]
            {
                (0, new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 })
            };
            int offset = options.Length * 5 + 1;
            foreach (var (token, value) in options)
            {
                w.Write(token); BigEndian16(offset); BigEndian16(value.Length);
                offset += value.Length;
            }
            w.Write((byte)0xFF);
            foreach (var (_, value) in options) w.Write(value);
            EndMessage();
        }

        void BigEndian16(int v) { w.Write((byte)(v >> 8)); w.Write((byte)v); }

        // ---- tokens ----
        void BVarChar(string s) { s ??= ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void UsVarChar(string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        public void LoginAck()
        {
            var name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            w.Write((byte)1);
            w.Write((byte)(TdsVersion >> 24)); w.Write((byte)(TdsVersion >> 16)); w.Write((byte)(TdsVersion >> 8)); w.Write((byte)TdsVersion);
            w.Write((byte)(name.Length / 2)); w.Write(name);
            w.Write(new byte[] { 16, 0, 0x07, 0xD0 }); // 16.0.2000
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + 2 * ((newValue ?? "").Length + (oldValue ?? "").Length)));
            w.Write(type); BVarChar(newValue); BVarChar(oldValue);
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 2 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write((byte)newValue.Length); w.Write(newValue);
            w.Write((byte)oldValue.Length); w.Write(oldValue);
        }

        void Message(byte token, int number, byte state, byte severity, string text)
        {
            text ??= "";
            w.Write(token);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length * 2 + 1 + ServerName.Length * 2 + 1 + (V72 ? 4 : 2)));
            w.Write(number); w.Write(state); w.Write(severity);
            UsVarChar(text); BVarChar(ServerName); BVarChar("");
            if (V72) w.Write(1); else w.Write((ushort)1);
        }

        /// <summary>DONE/DONEINPROC/DONEPROC; the clients count rows only of a command other than SELECT (0xC1).</summary>
        void Done(ushort status, long count, byte token = 0, ushort command = 0xC1)
        {
            w.Write(token != 0 ? token : inProc ? (byte)0xFF : (byte)0xFD);
            w.Write(status); w.Write(command);
            if (V72) w.Write(count); else w.Write((int)count);
            FlushFull();
        }

        /// <summary>The request's last token: DONE (batch) or DONEPROC (RPC), with the error bit when an error was sent.</summary>
        public void FinalDone(bool more = false)
        {
            ushort status = (ushort)((errorSeen ? 0x02 : 0) | (more ? 0x01 : 0));
            Done(status, 0, inProc ? (byte)0xFE : (byte)0xFD);
        }

        /// <summary>The answer to ATTENTION (cancel): DONE with the attention bit. A request is run to its end before it is read.</summary>
        public void Attention() { Done(0x20, 0, 0xFD); EndMessage(); }

        // ---- IResultSink ----
        public void BeginResultSet(IReadOnlyList<ResultColumn> cols) { columns = cols.ToList(); rows = new List<object[]>(); }

        public void Row(object[] values) => rows?.Add(values);

        public void EndResultSet(long rowCount)
        {
            if (columns == null) return;
            var types = columns.Select((c, i) => WireOf(c, rows.Select(r => i < r.Length ? r[i] : null))).ToList();
            long start = buffer.Length;
            try { ResultSet(types); }
            catch { buffer.SetLength(start); throw; } // a value that fits no column leaves no half-written row behind
            finally { columns = null; rows = null; }
            Done(0x11, rowCount);
        }

        void ResultSet(List<WireType> types)
        {
            w.Write((byte)0x81);
            w.Write((ushort)types.Count);
            foreach (var t in types)
            {
                if (V72) w.Write(0); else w.Write((ushort)0);
                w.Write((ushort)(t.Column.Nullable ? 0x09 : 0x08));
                TypeInfo(t);
                BVarChar(t.Column.Name);
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < types.Count; i++) Value(types[i], i < row.Length ? row[i] : null);
            }
        }

        public void RowsAffected(long count) => Done(0x11, count, 0, 0xC3);

        public void Error(int number, byte severity, byte state, string message)
        {
            Message(0xAA, number, state, severity, message);
            errorSeen = true;
        }

        public void Info(int number, string message) => Message(0xAB, number, 1, 0, message);

        public void ReturnStatus(int value) => ReturnStatusValue = value;

        public void OutputParameter(ParameterValue parameter) => Outputs.Add(parameter);

        public void TransactionChanged(long transactionId)
        {
            if (transactionId == AnnouncedTransaction) return;
            if (AnnouncedTransaction != 0)
                EnvChange(Committing ? (byte)9 : (byte)10, new byte[0], BitConverter.GetBytes(AnnouncedTransaction));
            if (transactionId != 0)
                EnvChange(8, BitConverter.GetBytes(transactionId), new byte[0]);
            AnnouncedTransaction = transactionId;
        }

        public void DatabaseChanged(string database) => EnvChange(1, database, "");

        /// <summary>RETURNSTATUS then RETURNVALUE for each output parameter, ordinals and types as the client sent them.</summary>
        public void ProcedureOutputs(IReadOnlyList<ParameterValue> sent)
        {
            w.Write((byte)0x79); w.Write(ReturnStatusValue ?? 0);
            for (int ordinal = 0; ordinal < sent.Count; ordinal++)
            {
                var p = sent[ordinal];
                if (!p.IsOutput) continue;
                var reported = Outputs.LastOrDefault(o => string.Equals(o.Name, p.Name, StringComparison.OrdinalIgnoreCase));
                var value = reported != null ? reported.Value : p.Value;
                long start = buffer.Length;
                try
                {
                    var t = WireOf(p.Type, new[] { value });
                    w.Write((byte)0xAC);
                    w.Write((ushort)ordinal);
                    BVarChar(p.Name);
                    w.Write((byte)0x01);
                    if (V72) w.Write(0); else w.Write((ushort)0);
                    w.Write((ushort)0x09);
                    TypeInfo(t);
                    Value(t, value);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    buffer.SetLength(start);
                    Error(8114, 16, 5, $"Error converting the value of parameter {p.Name} to {p.Type?.SqlTypeName}.");
                }
            }
        }

        // ---- types and values ----
        /// <summary>The TDS type for a column: from its SqlTypeName when known, else from its ClrType; lengths fitted to the values.</summary>
        static WireType WireOf(ResultColumn c, IEnumerable<object> values)
        {
            var t = new WireType { Column = c };
            string name = (c.SqlTypeName ?? "").ToLowerInvariant();
            var clr = c.ClrType ?? typeof(string);
            if (clr == typeof(int)) { t.Token = 0x26; t.Length = 4; }
            else if (clr == typeof(long)) { t.Token = 0x26; t.Length = 8; }
            else if (clr == typeof(short)) { t.Token = 0x26; t.Length = 2; }
            else if (clr == typeof(byte)) { t.Token = 0x26; t.Length = 1; }
            else if (clr == typeof(bool)) { t.Token = 0x68; t.Length = 1; }
            else if (clr == typeof(double)) { t.Token = 0x6D; t.Length = 8; }
            else if (clr == typeof(float)) { t.Token = 0x6D; t.Length = 4; }
            else if (clr == typeof(Guid)) { t.Token = 0x24; t.Length = 16; }
            else if (clr == typeof(TimeSpan)) { t.Token = 0x29; t.Scale = 7; }
            else if (clr == typeof(DateTimeOffset)) { t.Token = 0x2B; t.Scale = 7; }
            else if (clr == typeof(DateTime))
            {
                if (name == "date") t.Token = 0x28;
                else if (name == "datetime2") { t.Token = 0x2A; t.Scale = 7; }
                else { t.Token = 0x6F; t.Length = name == "smalldatetime" ? 4 : 8; }
            }
            else if (clr == typeof(decimal))
            {
                if (name == "money" || name == "smallmoney") { t.Token = 0x6E; t.Length = name == "money" ? 8 : 4; }
                else
                {
                    t.Token = 0x6A;
                    var ds = values.Where(v => v != null && !(v is DBNull)).Select(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture)).ToList();
                    int digits = ds.Select(d => Math.Truncate(Math.Abs(d)).ToString(CultureInfo.InvariantCulture).Length).DefaultIfEmpty(1).Max();
                    int scale = c.Precision == 0 ? ds.Select(d => (int)d.Scale).DefaultIfEmpty(0).Max() : c.Scale;
                    scale = Math.Min(scale, 38 - digits);
                    int precision = Math.Min(38, Math.Max(c.Precision, digits + scale));
                    t.Scale = (byte)scale;
                    t.Length = precision; // precision, turned into the byte length in TypeInfo
                }
            }
            else if (clr == typeof(byte[]))
            {
                t.Token = name == "binary" || name == "timestamp" || name == "rowversion" ? (byte)0xAD : (byte)0xA5;
                int longest = values.OfType<byte[]>().Select(b => b.Length).DefaultIfEmpty(1).Max();
                t.Length = c.MaxLength > 0 ? Math.Max(c.MaxLength, longest) : name == "timestamp" || name == "rowversion" ? 8 : -1;
                if (t.Length > 8000 || t.Length < 0) { t.Token = 0xA5; t.Plp = true; }
            }
            else
            {
                bool ansi = name == "varchar" || name == "char" || name == "text";
                t.Unicode = !ansi;
                t.Token = name == "char" ? (byte)0xAF : name == "nchar" ? (byte)0xEF : ansi ? (byte)0xA7 : (byte)0xE7;
                int longest = values.Select(v => v is string s ? s.Length : v == null || v is DBNull ? 0 : Convert.ToString(v, CultureInfo.InvariantCulture).Length).DefaultIfEmpty(1).Max();
                t.Length = c.MaxLength > 0 ? Math.Max(Math.Max(c.MaxLength, longest), 1) : -1;
                if (t.Length < 0 || t.Length > (ansi ? 8000 : 4000)) { t.Token = ansi ? (byte)0xA7 : (byte)0xE7; t.Plp = true; }
            }
            return t;
        }

        void TypeInfo(WireType t)
        {
            w.Write(t.Token);
            switch (t.Token)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: w.Write((byte)t.Length); break;
                case 0x29: case 0x2A: case 0x2B: w.Write(t.Scale); break;
                case 0x6A: w.Write((byte)17); w.Write((byte)t.Length); w.Write(t.Scale); break;
                case 0xA5: case 0xAD: w.Write((ushort)(t.Plp ? 0xFFFF : t.Length)); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    w.Write((ushort)(t.Plp ? 0xFFFF : t.Unicode ? t.Length * 2 : t.Length));
                    w.Write(Collation);
                    break;
            }
        }

        void Value(WireType t, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (t.Plp)
            {
                if (isNull) { w.Write(ulong.MaxValue); return; }
                var bytes = Bytes(t, v);
                w.Write((ulong)bytes.Length);
                if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
                w.Write(0);
                return;
            }
            switch (t.Token)
            {
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    if (isNull) { w.Write((ushort)0xFFFF); return; }
                    var bytes = Bytes(t, v);
                    w.Write((ushort)bytes.Length); w.Write(bytes);
                    return;
            }
            if (isNull) { w.Write((byte)0); return; }
            var inv = CultureInfo.InvariantCulture;
            switch (t.Token)
            {
                case 0x26:
                    w.Write((byte)t.Length);
                    if (t.Length == 1) w.Write(Convert.ToByte(v, inv));
                    else if (t.Length == 2) w.Write(Convert.ToInt16(v, inv));
                    else if (t.Length == 4) w.Write(Convert.ToInt32(v, inv));
                    else w.Write(Convert.ToInt64(v, inv));
                    break;
                case 0x68: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v, inv) ? 1 : 0)); break;
                case 0x6D:
                    w.Write((byte)t.Length);
                    if (t.Length == 4) w.Write(Convert.ToSingle(v, inv)); else w.Write(Convert.ToDouble(v, inv));
                    break;
                case 0x24: w.Write((byte)16); w.Write(v is Guid g ? g.ToByteArray() : Guid.Parse(v.ToString()).ToByteArray()); break;
                case 0x6E:
                {
                    long units = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m);
                    w.Write((byte)t.Length);
                    if (t.Length == 4) w.Write((int)units); else { w.Write((int)(units >> 32)); w.Write((uint)units); }
                    break;
                }
                case 0x6F:
                {
                    var d = AsDateTime(v);
                    w.Write((byte)t.Length);
                    if (t.Length == 4)
                    {
                        var rounded = d.AddSeconds(30);
                        w.Write((ushort)(rounded.Date - new DateTime(1900, 1, 1)).Days);
                        w.Write((ushort)(rounded.Hour * 60 + rounded.Minute));
                    }
                    else
                    {
                        long t300 = (d.TimeOfDay.Ticks * 300 + 5_000_000) / 10_000_000;
                        int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                        if (t300 >= 25_920_000) { t300 = 0; days++; }
                        w.Write(days); w.Write((uint)t300);
                    }
                    break;
                }
                case 0x28: w.Write((byte)3); Date(AsDateTime(v)); break;
                case 0x29: w.Write((byte)5); Time(v is TimeSpan ts ? ts : AsDateTime(v).TimeOfDay); break;
                case 0x2A: { var d = AsDateTime(v); w.Write((byte)8); Time(d.TimeOfDay); Date(d); break; }
                case 0x2B:
                {
                    var o = v is DateTimeOffset dto ? dto : new DateTimeOffset(DateTime.SpecifyKind(AsDateTime(v), DateTimeKind.Utc));
                    var utc = o.UtcDateTime;
                    w.Write((byte)10); Time(utc.TimeOfDay); Date(utc); w.Write((short)o.Offset.TotalMinutes);
                    break;
                }
                case 0x6A:
                {
                    var sd = SqlDecimal.ConvertToPrecScale(new SqlDecimal(Convert.ToDecimal(v, inv)), t.Length, t.Scale);
                    w.Write((byte)17); w.Write((byte)(sd.IsPositive ? 1 : 0));
                    foreach (int part in sd.Data) w.Write(part);
                    break;
                }
            }
        }

        static DateTime AsDateTime(object v) => v is DateTimeOffset o ? o.DateTime : Convert.ToDateTime(v, CultureInfo.InvariantCulture);

        void Date(DateTime d) { int days = (d.Date - DateTime.MinValue).Days; w.Write((byte)days); w.Write((byte)(days >> 8)); w.Write((byte)(days >> 16)); }

        void Time(TimeSpan t) { long ticks = t.Ticks % TimeSpan.TicksPerDay; for (int i = 0; i < 5; i++) w.Write((byte)(ticks >> (8 * i))); }

        static byte[] Bytes(WireType t, object v)
        {
            if (t.Token == 0xA5 || t.Token == 0xAD)
                return v as byte[] ?? (v is Guid g ? g.ToByteArray() : Encoding.UTF8.GetBytes(v.ToString()));
            var s = v as string ?? (v is bool b ? (b ? "1" : "0") : v is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture));
            return t.Unicode ? Encoding.Unicode.GetBytes(s) : TdsReader.AnsiEncoding.GetBytes(s);
        }
    }
}
