/*
 * Represents the ASN.1 NULL value, built with empty contents; on decoding, LoadHeader checks the
 * tag against Null through BerDecoder.CheckType before the base loader collects anything.
 */
namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// ASN.1 NULL.
    /// </summary>
    internal class NULL : PrimitiveNode
    {
        public NULL() : base(Asn1Type.Null, new byte[0])
        {
        }


        public override void LoadHeader(Asn1Type typeTag, bool constructed, int contentsLength)
        {
            BerDecoder.CheckType(Asn1Type.Null, typeTag, constructed);
            base.LoadHeader(typeTag, constructed, contentsLength);
        }


        public override string ToString()
        {
            return "NULL";
        }
    }
}
