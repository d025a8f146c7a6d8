// Stand-in for the SnmpSharpNet library, which NuGet does not serve: the SNMP value types that the
// scanning code reads, with their ASN.1 BER encoding (RFC 1157, RFC 3416 and the SMI of RFC 2578).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace SnmpSharpNet
{
    /// <summary>BER helpers: tag-length-value writing and reading.</summary>
    internal static class Ber
    {
        public static byte[] Tlv(byte tag, params byte[][] parts)
        {
            int len = parts.Sum(p => p.Length);
            var ms = new MemoryStream(len + 6);
            ms.WriteByte(tag);
            if (len < 0x80)
            {
                ms.WriteByte((byte)len);
            }
            else
            {
                byte[] l = BitConverter.GetBytes(len).Reverse().SkipWhile(b => b == 0).ToArray();
                ms.WriteByte((byte)(0x80 | l.Length));
                ms.Write(l, 0, l.Length);
            }
            foreach (byte[] p in parts)
            {
                ms.Write(p, 0, p.Length);
            }
            return ms.ToArray();
        }

        /// <summary>Reads the TLV at pos (which must end by end), moves pos past it and returns its tag, content start and length.</summary>
        public static (byte Tag, int Start, int Length) Next(byte[] b, ref int pos, int end)
        {
            if (pos + 2 > end)
            {
                throw new SnmpException("Malformed BER data: truncated header.");
            }
            byte tag = b[pos++];
            int len = b[pos++];
            if (len > 0x7F)
            {
                int n = len & 0x7F;
                if (n == 0 || n > 4 || pos + n > end)
                {
                    throw new SnmpException("Malformed BER data: bad length.");
                }
                len = 0;
                for (int i = 0; i < n; i++)
                {
                    len = (len << 8) | b[pos++];
                }
            }
            if (len < 0 || pos + len > end)
            {
                throw new SnmpException("Malformed BER data: length past the end.");
            }
            int start = pos;
            pos += len;
            return (tag, start, len);
        }

        public static (byte Tag, int Start, int Length) Next(byte[] b, ref int pos, int end, byte expected)
        {
            var t = Next(b, ref pos, end);
            if (t.Tag != expected)
            {
                throw new SnmpException($"Malformed BER data: tag 0x{t.Tag:X2} where 0x{expected:X2} was expected.");
            }
            return t;
        }

        public static byte[] Signed(long v)
        {
            byte[] all = BitConverter.GetBytes(v).Reverse().ToArray();
            int i = 0;
            while (i < all.Length - 1 && ((all[i] == 0 && (all[i + 1] & 0x80) == 0) || (all[i] == 0xFF && (all[i + 1] & 0x80) != 0)))
            {
                i++;
            }
            return all.Skip(i).ToArray();
        }

        public static byte[] Unsigned(ulong v)
        {
            byte[] all = BitConverter.GetBytes(v).Reverse().SkipWhile(b => b == 0).ToArray();
            if (all.Length == 0 || (all[0] & 0x80) != 0)
            {
                all = new byte[] { 0 }.Concat(all).ToArray();
            }
            return all;
        }

        public static long ReadSigned(byte[] b, int start, int len)
        {
            if (len == 0 || len > 8)
            {
                throw new SnmpException("Malformed BER integer.");
            }
            long v = (b[start] & 0x80) != 0 ? -1 : 0;
            for (int i = 0; i < len; i++)
            {
                v = (v << 8) | b[start + i];
            }
            return v;
        }

        public static ulong ReadUnsigned(byte[] b, int start, int len)
        {
            if (len == 0 || len > 9)
            {
                throw new SnmpException("Malformed BER unsigned integer.");
            }
            ulong v = 0;
            for (int i = 0; i < len; i++)
            {
                v = (v << 8) | b[start + i];
            }
            return v;
        }

        public static int ReadInt(byte[] b, ref int pos, int end)
        {
            var t = Next(b, ref pos, end, 0x02);
            return (int)ReadSigned(b, t.Start, t.Length);
        }

        public static byte[] ReadOctets(byte[] b, ref int pos, int end)
        {
            var t = Next(b, ref pos, end, 0x04);
            return b.AsSpan(t.Start, t.Length).ToArray();
        }

        public static byte[] Int(long v) => Tlv(0x02, Signed(v));

        public static byte[] Octets(byte[] v) => Tlv(0x04, v);
    }

    /// <summary>Base of every SNMP value.</summary>
    public abstract class AsnType : ICloneable
    {
        protected byte _asnType;

        /// <summary>The BER tag of the value.</summary>
        public byte Type
        {
            get => _asnType;
            set => _asnType = value;
        }

        public abstract object Clone();

        internal abstract byte[] EncodeContent();

        internal byte[] Encode() => Ber.Tlv(_asnType, EncodeContent());

        internal static AsnType Decode(byte tag, byte[] b, int start, int len)
        {
            switch (tag)
            {
                case 0x02: return new Integer32((int)Ber.ReadSigned(b, start, len));
                case 0x04: return new OctetString(b.AsSpan(start, len).ToArray());
                case 0x05: return new Null();
                case 0x06: return Oid.FromBer(b, start, len);
                case 0x40: return new IpAddress(b.AsSpan(start, len).ToArray());
                case 0x41: return new Counter32((uint)Ber.ReadUnsigned(b, start, len));
                case 0x42: return new Gauge32((uint)Ber.ReadUnsigned(b, start, len));
                case 0x43: return new TimeTicks((uint)Ber.ReadUnsigned(b, start, len));
                case 0x46: return new Counter64(Ber.ReadUnsigned(b, start, len));
                case 0x80: return new NoSuchObject();
                case 0x81: return new NoSuchInstance();
                case 0x82: return new EndOfMibView();
                // Opaque, NsapAddress and any other tag keep their raw bytes.
                default: return new OctetString(b.AsSpan(start, len).ToArray()) { Type = tag };
            }
        }
    }

    public class Integer32 : AsnType
    {
        public Integer32() : this(0)
        {
        }

        public Integer32(int value)
        {
            _asnType = 0x02;
            Value = value;
        }

        public int Value { get; set; }

        public override object Clone() => new Integer32(Value);

        internal override byte[] EncodeContent() => Ber.Signed(Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Base of the unsigned 32-bit SMI types.</summary>
    public abstract class UInteger32 : AsnType
    {
        protected UInteger32(byte type, uint value)
        {
            _asnType = type;
            Value = value;
        }

        public uint Value { get; set; }

        internal override byte[] EncodeContent() => Ber.Unsigned(Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public class Counter32 : UInteger32
    {
        public Counter32(uint value) : base(0x41, value)
        {
        }

        public override object Clone() => new Counter32(Value);
    }

    public class Gauge32 : UInteger32
    {
        public Gauge32(uint value) : base(0x42, value)
        {
        }

        public override object Clone() => new Gauge32(Value);
    }

    /// <summary>Hundredths of a second.</summary>
    public class TimeTicks : UInteger32
    {
        public TimeTicks(uint value) : base(0x43, value)
        {
        }

        public long Milliseconds => (long)Value * 10;

        public override object Clone() => new TimeTicks(Value);

        public override string ToString()
        {
            var ts = TimeSpan.FromMilliseconds(Milliseconds);
            return $"{(int)ts.TotalDays}d {ts.Hours}h {ts.Minutes}m {ts.Seconds}s {ts.Milliseconds}ms";
        }
    }

    public class Counter64 : AsnType
    {
        public Counter64(ulong value)
        {
            _asnType = 0x46;
            Value = value;
        }

        public ulong Value { get; set; }

        public override object Clone() => new Counter64(Value);

        internal override byte[] EncodeContent() => Ber.Unsigned(Value);

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public class OctetString : AsnType
    {
        private byte[] _data;

        public OctetString() : this(Array.Empty<byte>())
        {
        }

        public OctetString(string value) : this(Encoding.UTF8.GetBytes(value ?? string.Empty))
        {
        }

        public OctetString(byte[] value)
        {
            _asnType = 0x04;
            _data = (byte[])(value ?? Array.Empty<byte>()).Clone();
        }

        public int Length => _data.Length;

        public void Set(string value) => _data = Encoding.UTF8.GetBytes(value ?? string.Empty);

        internal void Set(byte[] value) => _data = (byte[])(value ?? Array.Empty<byte>()).Clone();

        public byte[] ToArray() => (byte[])_data.Clone();

        public override object Clone() => new OctetString(_data) { Type = Type };

        internal override byte[] EncodeContent() => _data;

        /// <summary>Printable text as text, anything else as hex bytes ("00 1A 2B").</summary>
        public override string ToString()
        {
            try
            {
                string text = new UTF8Encoding(false, true).GetString(_data).TrimEnd('\0');
                if (text.All(c => !char.IsControl(c) || c == '\r' || c == '\n' || c == '\t'))
                {
                    return text;
                }
            }
            catch (DecoderFallbackException)
            {
            }
            return BitConverter.ToString(_data).Replace('-', ' ');
        }
    }

    public class IpAddress : OctetString
    {
        public IpAddress(byte[] value) : base(value)
        {
            _asnType = 0x40;
        }

        public override object Clone() => new IpAddress(ToArray());

        public override string ToString()
        {
            byte[] b = ToArray();
            return b.Length == 4 ? new IPAddress(b).ToString() : BitConverter.ToString(b).Replace('-', ' ');
        }
    }

    public class Null : AsnType
    {
        public Null()
        {
            _asnType = 0x05;
        }

        public override object Clone() => new Null();

        internal override byte[] EncodeContent() => Array.Empty<byte>();

        public override string ToString() => "Null";
    }

    /// <summary>SNMPv2 exception value: the agent has no such object.</summary>
    public class NoSuchObject : Null
    {
        public NoSuchObject()
        {
            _asnType = 0x80;
        }

        public override object Clone() => new NoSuchObject();

        public override string ToString() => "noSuchObject";
    }

    /// <summary>SNMPv2 exception value: the object has no such instance.</summary>
    public class NoSuchInstance : Null
    {
        public NoSuchInstance()
        {
            _asnType = 0x81;
        }

        public override object Clone() => new NoSuchInstance();

        public override string ToString() => "noSuchInstance";
    }

    /// <summary>SNMPv2 exception value: the walk ran past the end of the agent's view.</summary>
    public class EndOfMibView : Null
    {
        public EndOfMibView()
        {
            _asnType = 0x82;
        }

        public override object Clone() => new EndOfMibView();

        public override string ToString() => "endOfMibView";
    }
}
