/*
 * Wraps an ASN.1 OCTET STRING on top of PrimitiveNode's content storage. The public constructors
 * take either a whole array or a slice, and a slice is copied first. Decoding starts from the
 * internal empty constructor, and LoadHeader checks that the tag is an octet string before the
 * base loader collects the bytes.
 */
using System;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// ASN.1 OCTET STRING primitive.
    /// </summary>
    internal partial class OCTET_STRING : PrimitiveNode
    {
        internal OCTET_STRING()
        {
        }


        /// <summary>
        /// Initializes new instance of OCTET_STRING.
        /// </summary>
        public OCTET_STRING(byte[] value) : this(value, true)
        {
        }


        /// <summary>
        /// Initializes new instance of OCTET_STRING.
        /// </summary>
        public OCTET_STRING(byte[] data, int offset, int count) : this(Clone(data, offset, count), true)
        {
        }


        /// <summary>
        /// Copies only count bytes starting at offset, so the node does not share the caller's
        /// array.
        /// </summary>
        private static byte[] Clone(byte[] data, int offset, int count)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            byte[] clone = new byte[count];
            Array.Copy(data, offset, clone, 0, count);
            return clone;
        }


        public override void LoadHeader(Asn1Type typeTag, bool constructed, int contentsLength)
        {
            BerDecoder.CheckType(Asn1Type.OctetString, typeTag, constructed);
            base.LoadHeader(typeTag, constructed, contentsLength);
        }


        public static OCTET_STRING Decode(byte[] data)
        {
            OCTET_STRING result = new OCTET_STRING();
            BerDecoder.Decode(result, data, 0, data.Length);
            return result;
        }
    }
}
