using System;
using Rebex;

namespace Rebex.Security.Cryptography.Pkcs
{
    internal class BOOLEAN : PrimitiveNode
    {
        public BOOLEAN()
        {
        }

        public BOOLEAN(bool value)
            : base(Asn1Type.Boolean, EncodeBoolean(value))
        {
        }

        static byte[] EncodeBoolean(bool value)
        {
            var encoded = new byte[1];
            // True is encoded as 255 and false as 0, one byte each.
            encoded[0] = (byte)(value ? 255 : 0);
            return encoded;
        }

        public override void LoadHeader(Asn1Type tag, bool constructed, int length)
        {
            // The tag is checked against Boolean before the base class takes the header.
            BerDecoder.CheckType(Asn1Type.Boolean, tag, constructed);
            base.LoadHeader(tag, constructed, length);
        }

        public bool IsTrue()
        {
            var r = Contents;
            // Only a single byte of exactly 255 reads as true. A null value, any other length, or
            // any other nonzero byte reads as false.
            return r != null && r.Length == 1 && r[0] == 255;
        }

        public static BOOLEAN Decode(byte[] data)
        {
            var result = new BOOLEAN();
            BerDecoder.Decode(result, data, 0, data.Length);
            return result;
        }
    }
}
