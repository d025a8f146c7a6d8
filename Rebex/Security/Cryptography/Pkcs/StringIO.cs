/*
 * Decodes the ASN.1 string types into a .NET string. LoadHeader picks a text encoding from the
 * tag, the base class gathers the raw bytes, and EndLoading converts them with that encoding into
 * Value. Decode runs this whole sequence over one byte array.
 */
using System.Text;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// ASN.1 string type.
    /// </summary>
    internal class StringIO : PrimitiveNode
    {
        /// <summary>
        /// Chosen per tag in LoadHeader; null means the bytes are not turned into text.
        /// </summary>
        private Encoding m_Encoder;
        private string m_Value;


        /// <summary>
        /// Initializes IO with given string.
        /// </summary>
        /// <param name="tag">Type of the string.</param>
        /// <param name="content">DER encoded value.</param>
        public StringIO(Asn1Type tag, byte[] content) : base(tag, content)
        {
        }


        /// <summary>
        /// Initializes new instance of IO.
        /// </summary>
        public StringIO()
        {
        }


        public override void LoadHeader(Asn1Type typeTag, bool constructed, int contentsLength)
        {
            // The check is made against AnyString; the switch below then picks the encoding for
            // the particular tag.
            BerDecoder.CheckType(Asn1Type.AnyString, typeTag, constructed);

            switch (typeTag)
            {
                case Asn1Type.PrintableString:
                    m_Encoder = EncodingTools.ASCII;
                    break;
                case Asn1Type.IA5String:
                    m_Encoder = EncodingTools.ASCII;
                    break;
                case Asn1Type.BmpString:
                    m_Encoder = Encoding.BigEndianUnicode;
                    break;
                case Asn1Type.Utf8String:
                    m_Encoder = Encoding.UTF8;
                    break;
                case Asn1Type.T61String:
                    m_Encoder = EncodingTools.GetEncoding("iso-8859-1");
                    break;
                // Other string tags get no encoding, so their bytes stay available in Contents but
                // no Value is produced from them.
                default:
                    m_Encoder = null;
                    break;
            }

            base.LoadHeader(typeTag, constructed, contentsLength);
        }


        public override void EndLoading()
        {
            base.EndLoading();
            // Runs after the base has trimmed Contents to its exact length, so only the received
            // bytes are converted.
            if (m_Encoder != null)
                m_Value = m_Encoder.GetString(Contents, 0, Contents.Length);
        }


        public string Value
        {
            get { return m_Value; }
        }


        public override string ToString()
        {
            // A string with an unknown encoding, or one built by the constructor that takes
            // content, has a null Value and prints as an empty string.
            if (m_Value == null)
                return "";
            return m_Value;
        }


        public static StringIO Decode(byte[] data)
        {
            StringIO result = new StringIO();
            BerDecoder.Decode(result, data, 0, data.Length);
            return result;
        }
    }
}
