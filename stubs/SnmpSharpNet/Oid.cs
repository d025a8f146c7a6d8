// Stand-in for the SnmpSharpNet library, which NuGet does not serve: the OBJECT IDENTIFIER value
// (dotted text, BER encoding of X.690 8.19, value equality for use as a dictionary key).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SnmpSharpNet
{
    public class Oid : AsnType
    {
        private readonly uint[] _arcs;

        public Oid(string value)
        {
            _asnType = 0x06;
            string text = (value ?? string.Empty).Trim().Trim('.');
            try
            {
                _arcs = text.Length == 0 ? Array.Empty<uint>() : text.Split('.').Select(s => uint.Parse(s, NumberStyles.None, CultureInfo.InvariantCulture)).ToArray();
            }
            catch (Exception ex) when (ex is FormatException or OverflowException)
            {
                throw new SnmpException($"Invalid object identifier '{value}'.", ex);
            }
        }

        private Oid(uint[] arcs)
        {
            _asnType = 0x06;
            _arcs = arcs;
        }

        /// <summary>True when other lies below this OID (this is a proper prefix of it).</summary>
        public bool IsRootOf(Oid other)
        {
            return other is not null && other._arcs.Length > _arcs.Length && _arcs.SequenceEqual(other._arcs.Take(_arcs.Length));
        }

        public override object Clone() => new Oid((uint[])_arcs.Clone());

        internal override byte[] EncodeContent()
        {
            var arcs = new List<ulong>();
            if (_arcs.Length >= 2)
            {
                arcs.Add(_arcs[0] * 40UL + _arcs[1]);
                arcs.AddRange(_arcs.Skip(2).Select(a => (ulong)a));
            }
            else if (_arcs.Length == 1)
            {
                arcs.Add(_arcs[0] * 40UL);
            }
            var bytes = new List<byte>();
            foreach (ulong arc in arcs)
            {
                var chunk = new Stack<byte>();
                ulong v = arc;
                chunk.Push((byte)(v & 0x7F));
                while ((v >>= 7) != 0)
                {
                    chunk.Push((byte)(0x80 | (v & 0x7F)));
                }
                bytes.AddRange(chunk);
            }
            return bytes.ToArray();
        }

        internal static Oid FromBer(byte[] b, int start, int len)
        {
            var arcs = new List<uint>();
            ulong v = 0;
            for (int i = start; i < start + len; i++)
            {
                v = (v << 7) | (uint)(b[i] & 0x7F);
                if ((b[i] & 0x80) != 0)
                {
                    continue;
                }
                if (arcs.Count == 0)
                {
                    uint first = v < 80 ? (uint)(v / 40) : 2;
                    arcs.Add(first);
                    arcs.Add((uint)(v - first * 40UL));
                }
                else
                {
                    arcs.Add((uint)v);
                }
                v = 0;
            }
            return new Oid(arcs.ToArray());
        }

        public override bool Equals(object obj) => obj is Oid other && _arcs.SequenceEqual(other._arcs);

        public override int GetHashCode()
        {
            var hash = new HashCode();
            foreach (uint arc in _arcs)
            {
                hash.Add(arc);
            }
            return hash.ToHashCode();
        }

        public static bool operator ==(Oid a, Oid b) => a is null ? b is null : a.Equals(b);

        public static bool operator !=(Oid a, Oid b) => !(a == b);

        public override string ToString() => string.Join(".", _arcs.Select(a => a.ToString(CultureInfo.InvariantCulture)));
    }
}
