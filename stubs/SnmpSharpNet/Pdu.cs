// Stand-in for the SnmpSharpNet library, which NuGet does not serve: variable bindings and the
// protocol data unit of RFC 1157 / RFC 3416 with their BER encoding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SnmpSharpNet
{
    /// <summary>PDU types, valued as their BER context tags.</summary>
    public enum PduType : byte
    {
        Get = 0xA0,
        GetNext = 0xA1,
        Response = 0xA2,
        GetBulk = 0xA5,
        Report = 0xA8
    }

    /// <summary>One variable binding: an OID and its value (Null in requests).</summary>
    public class Vb : ICloneable
    {
        public Vb(Oid oid) : this(oid, new Null())
        {
        }

        public Vb(Oid oid, AsnType value)
        {
            Oid = oid;
            Value = value;
        }

        public Oid Oid { get; set; }

        public AsnType Value { get; set; }

        public object Clone() => new Vb((Oid)Oid.Clone(), (AsnType)Value?.Clone());

        public override string ToString() => $"{Oid}: {Value}";
    }

    public class VbCollection : IEnumerable<Vb>
    {
        private readonly List<Vb> _list = new List<Vb>();

        public int Count => _list.Count;

        public Vb this[int index] => _list[index];

        public void Add(Vb vb) => _list.Add(vb);

        public void Add(Oid oid) => _list.Add(new Vb(oid));

        public void Add(string oid) => _list.Add(new Vb(new Oid(oid)));

        public void Clear() => _list.Clear();

        public bool ContainsOid(Oid oid) => _list.Any(vb => vb.Oid == oid);

        public IEnumerator<Vb> GetEnumerator() => _list.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Pdu : ICloneable, IEnumerable<Vb>
    {
        protected Integer32 _requestId = new Integer32();

        public Pdu() : this(PduType.Get)
        {
        }

        public Pdu(PduType type)
        {
            Type = type;
        }

        public Pdu(VbCollection vbs) : this()
        {
            foreach (Vb vb in vbs)
            {
                VbList.Add((Vb)vb.Clone());
            }
        }

        public PduType Type { get; set; }

        public int RequestId
        {
            get => _requestId.Value;
            set => _requestId.Value = value;
        }

        public int ErrorStatus { get; set; }

        public int ErrorIndex { get; set; }

        /// <summary>GetBulk only: the leading bindings fetched once (sent in the error-status field).</summary>
        public int NonRepeaters { get; set; }

        /// <summary>GetBulk only: how many successors of each other binding to return (sent in the error-index field).</summary>
        public int MaxRepetitions { get; set; }

        public VbCollection VbList { get; } = new VbCollection();

        public object Clone()
        {
            var pdu = new Pdu(Type) { RequestId = RequestId, ErrorStatus = ErrorStatus, ErrorIndex = ErrorIndex, NonRepeaters = NonRepeaters, MaxRepetitions = MaxRepetitions };
            foreach (Vb vb in VbList)
            {
                pdu.VbList.Add((Vb)vb.Clone());
            }
            return pdu;
        }

        public IEnumerator<Vb> GetEnumerator() => VbList.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal byte[] Encode(int requestId)
        {
            bool bulk = Type == PduType.GetBulk;
            byte[][] vbs = VbList.Select(vb => Ber.Tlv(0x30, vb.Oid.Encode(), (vb.Value ?? new Null()).Encode())).ToArray();
            return Ber.Tlv((byte)Type,
                Ber.Int(requestId),
                Ber.Int(bulk ? NonRepeaters : ErrorStatus),
                Ber.Int(bulk ? MaxRepetitions : ErrorIndex),
                Ber.Tlv(0x30, vbs));
        }

        internal static Pdu Decode(byte[] b, ref int pos, int end)
        {
            var t = Ber.Next(b, ref pos, end);
            if (t.Tag < 0xA0 || t.Tag > 0xA8)
            {
                throw new SnmpException($"Malformed SNMP message: 0x{t.Tag:X2} is no PDU.");
            }
            int p = t.Start, pend = t.Start + t.Length;
            var pdu = new Pdu((PduType)t.Tag)
            {
                RequestId = Ber.ReadInt(b, ref p, pend),
                ErrorStatus = Ber.ReadInt(b, ref p, pend),
                ErrorIndex = Ber.ReadInt(b, ref p, pend)
            };
            var list = Ber.Next(b, ref p, pend, 0x30);
            int lp = list.Start, lend = list.Start + list.Length;
            while (lp < lend)
            {
                var seq = Ber.Next(b, ref lp, lend, 0x30);
                int sp = seq.Start, send = seq.Start + seq.Length;
                var oid = Ber.Next(b, ref sp, send, 0x06);
                var value = Ber.Next(b, ref sp, send);
                pdu.VbList.Add(new Vb(Oid.FromBer(b, oid.Start, oid.Length), AsnType.Decode(value.Tag, b, value.Start, value.Length)));
            }
            return pdu;
        }
    }
}
