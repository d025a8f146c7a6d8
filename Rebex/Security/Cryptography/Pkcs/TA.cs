/*
 * Builds a TA from BER-encoded bytes and accepts only an OctetString header. XU creates an empty
 * instance and decodes the whole array into it. LoadHeader checks the tag before the base class
 * reads it.
 */
using System;
using Rebex;

namespace Rebex.Security.Cryptography.Pkcs
{
    internal partial class TA : IO
    {
        internal TA()
        {
        }

        public TA(byte[] data)
            : this(data, true)
        {
        }

        static byte[] BU(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            // Returns a copy, so the result shares no storage with the caller's array.
            return (byte[])data.Clone();
        }

        public override void LoadHeader(Asn1Type tag, bool constructed, int length)
        {
            // Checks that the tag and constructed flag fit an OctetString before the header
            // reaches the base class.
            BerDecoder.CheckType(Asn1Type.OctetString, tag, constructed);
            base.LoadHeader(tag, constructed, length);
        }

        public static TA XU(byte[] data)
        {
            var result = new TA();
            // Decodes from offset zero across the full length, so a null array fails at
            // data.Length.
            BerDecoder.Decode(result, data, 0, data.Length);
            return result;
        }
    }
}
