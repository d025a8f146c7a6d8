/*
 * Holds an ASN.1 BIT STRING as data bytes plus a count of unused trailing bits. The values come
 * either from the constructor or from a decoder that calls LoadHeader, then LoadContents one or
 * more times, then EndLoading. While loading, the bytes collect in a MemoryStream, and the first
 * byte received is taken as the unused-bit count rather than as data. A constructed encoding goes
 * through the nested ContentsNode, which gathers each segment and feeds it back into the parent.
 * On encoding, the unused-bit byte is put back in front of the contents before a primitive
 * BitString is written.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// ASN.1 BIT STRING primitive.
    /// </summary>
    internal class BIT_STRING : IAsn1Node
    {
        /// <summary>
        /// Data bits without the leading unused-bit byte; it stays null until a constructor sets it
        /// or EndLoading runs.
        /// </summary>
        private byte[] m_Contents;
        private int m_UnusedBits;
        private MemoryStream m_Stream;
        private ContentsNode m_Contenter;


        public BIT_STRING()
        {
        }


        public BIT_STRING(byte[] contents, int unusedBits)
        {
            m_Contents = contents;
            m_UnusedBits = unusedBits;
        }

   
        public byte[] Contents
        {
            get { return m_Contents; }
        }


        public int UnusedBits
        {
            get { return m_UnusedBits; }
            set { m_UnusedBits = value; }
        }


        public virtual void LoadHeader(Asn1Type typeTag, bool constructed, int contentsLength)
        {
            m_Stream = new MemoryStream();

            // A constructed bit string gets a helper that collects its segments.
            // GetChild returns that helper, or null if no constructed header created
            // it.
            if (constructed)
                m_Contenter = new ContentsNode(this);
        }


        public virtual IAsn1Node GetChild(Asn1Type typeTag, bool constructed, int contentsLength)
        {
            return m_Contenter;
        }


        public virtual void LoadContents(byte[] data, int offset, int count)
        {
            // The first byte of the first non-empty chunk is the unused-bit count, so it is
            // consumed here and kept out of the contents.
            if(count > 0)
            {
                // setting the unused bits parameter
                if(m_Stream.Length==0)
                {
                    m_UnusedBits = data[offset];
                    offset++;
                    count--;
                }
            }

            m_Stream.Write(data, offset, count);
        }


        public virtual void EndLoading()
        {
            m_Contents = m_Stream.ToArray();
            m_Stream = null;
        }


        /// <summary>
        /// Returns full length of the BIT STRING in the encoded form (TLV).
        /// </summary>
        public int FullEncodedLength
        {
            get
            {
                // adding one for the unused bits indicator (introduced by the
                // binary encoding rules)
                int length = m_Contents.Length + 1;

                // Adds the tag byte and the length field: one byte below 128, otherwise a prefix
                // byte plus one to four length bytes. For example, 200 content bytes give 201,
                // then 204.
                if (length < 128)
                    return length + 2;
                else if (length < 256)
                    return length + 3;
                else if (length < 65536)
                    return length + 4;
                else if (length < 16777216)
                    return length + 5;
                return length + 6;
            }
        }


        protected virtual void InternalWrite(DerEncoder encoder, byte unusedBits)
        {
        }


        void IAsn1Node.EncodeTo(DerEncoder encoder)
        {
            // For contents {0xA0} with 5 unused bits, this writes {0x05, 0xA0}.
            byte[] cont = new byte[m_Contents.Length + 1];
            cont[0] = (byte)m_UnusedBits;
            m_Contents.CopyTo(cont, 1);
            encoder.WritePrimitive(Asn1Type.BitString, cont);
        }


        public byte[] GetEncoded()
        {
            return DerEncoder.Encode(this);
        }


        public ushort GetUInt16()
        {
            if (m_Contents.Length == 0)
                return 0;

            // The mask clears the unused low bits of the byte it is applied to; with 3 unused bits
            // it is 0xF8, so a single byte 0xAB gives 0xA8.
            int mask = 255;
            if (m_UnusedBits > 0)
                mask = (mask << m_UnusedBits) & 255;

            if (m_Contents.Length == 1)
            {
                return (ushort)(m_Contents[0] & mask);
            }
            else if (m_Contents.Length == 2)
            {
                // Bytes are read little-endian, so the second byte, masked, becomes the high byte.
                return (ushort)(((m_Contents[1] & mask) << 8) + m_Contents[0]);
            }

            return (ushort)((m_Contents[1] << 8) + m_Contents[0]);
        }


        private class ContentsNode : IAsn1Node
        {
            private readonly BIT_STRING m_Parent;
            private MemoryStream m_Stream;

            public ContentsNode(BIT_STRING parent)
            {
                m_Parent = parent;
            }


            /// <summary>
            /// The first segment arrives while the parent's count is still at its initial value; a
            /// later segment finds a nonzero count when an earlier segment claimed unused bits.
            /// </summary>
            public void LoadHeader(Asn1Type typeTag, bool constructed, int contentsLength)
            {
                // this constructed string already set the value of UnusedBits ...
                if (m_Parent.UnusedBits != 0)
                    throw new CryptographicException("Invalid constructed bit string.");

                m_Stream = new MemoryStream();
            }


            public IAsn1Node GetChild(Asn1Type typeTag, bool constructed, int contentsLength)
            {
                throw new CryptographicException("Constructed node encountered within constructed primitive node.");
            }


            public void LoadContents(byte[] data, int offset, int count)
            {
                m_Stream.Write(data, offset, count);
            }


            public void EndLoading()
            {
                if (m_Stream.Length == 0)
                    throw new CryptographicException("Invalid constructed bit string.");

                // GetBuffer can be longer than the written data, so the stream's Length limits
                // what is passed on.
                byte[] data = m_Stream.GetBuffer();

                m_Parent.UnusedBits = data[0];
                // The parent's LoadContents takes the leading byte as the unused-bit count only
                // while its own stream is still empty.
                m_Parent.LoadContents(data, 0, (int)m_Stream.Length);
            }

            void IAsn1Node.EncodeTo(DerEncoder encoder)
            {
            }
        }
    }
}
