using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// methods useful for loading of ASN.1 data.
    /// </summary>
    internal abstract class PrimitiveNode : DataNodeBase
    {
        /// <summary>
        /// Only the first m_ContentsLength bytes are valid. While loading, the array can be larger.
        /// EndLoading trims it to the exact size.
        /// </summary>
        private byte[] m_Contents;
        private int m_ContentsLength;


        protected PrimitiveNode() : base(default(Asn1Type))
        {
        }


        /// <summary>
        /// The array is stored as given, not copied, so later changes by the caller show through
        /// Contents. A null content throws on content.Length.
        /// </summary>
        protected PrimitiveNode(Asn1Type typeTag, byte[] content) : base(typeTag)
        {
            m_Contents = content;
            m_ContentsLength = content.Length;
        }


        public byte[] Contents
        {
            get { return m_Contents; }
        }


        #region ASN.1 data loading routines

        public override void LoadHeader(Asn1Type typeTag, bool constructed, int contentsLength)
        {
            // Clear the old state so that a reused node starts loading from empty.
            m_Contents = null;
            m_ContentsLength = 0;
            base.LoadHeader(typeTag, constructed, contentsLength);
        }


        public override void LoadContents(byte[] data, int offset, int count)
        {
            if (m_Contents == null)
            {
                // this case is here for speed (no realocation)
                // and to bypass wierd MS implementation of MemoryStream
                m_Contents = new byte[count];
            }
            else
            {
                // we have to make sure that we don't unnessessarily
                // reallocate m_Contents
                int required_size = m_ContentsLength + count;
                // Grow by at least doubling, so that many small chunks do not cost a copy each.
                if (m_Contents.Length < required_size)
                {
                    // double the capacity
                    required_size = Math.Max(m_Contents.Length * 2, required_size);
                    // round it to boundary of 4kB
                    if (required_size > 4096 - 1)
                        required_size = (required_size | (4096 - 1)) + 1;

                    byte[] newContents = new byte[required_size];
                    m_Contents.CopyTo(newContents, 0);
                    m_Contents = newContents;
                }
            }

            Array.Copy(data, offset, m_Contents, m_ContentsLength, count);
            m_ContentsLength += count;
        }


        public override void EndLoading()
        {
            // No chunk arrived (zero-length contents), so Contents is an empty array rather than
            // null.
            if (m_Contents == null)
            {
                m_Contents = new byte[0];
                return;
            }

            // Trim the spare capacity so that Contents.Length equals Length.
            if (m_Contents.Length != m_ContentsLength)
            {
                byte[] newContents = new byte[m_ContentsLength];
                Array.Copy(m_Contents, 0, newContents, 0, m_ContentsLength);
                m_Contents = newContents;
            }
        }

        #endregion


        public override int Length
        {
            get { return m_ContentsLength; }
        }


        public override void EncodeTo(DerEncoder encoder)
        {
            encoder.WritePrimitive(Type, m_Contents);
        }


        public byte[] GetEncoded()
        {
            return DerEncoder.Encode(this);
        }
    }
}
