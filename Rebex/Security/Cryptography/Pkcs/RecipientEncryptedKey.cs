using System.Collections;

namespace Rebex.Security.Cryptography.Pkcs
{
    internal class RecipientEncryptedKey : IAsn1Node
    {
        private class RecipientKeyIdentifier : IAsn1Node
        {
            public RecipientKeyIdentifier()
            {
            }

            public SubjectIdentifier GetSubjectIdentifier()
            {
                return new SubjectIdentifier(this.subjectKeyIdentifier);
            }

            void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int id)
            {
                BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
            }

            IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int id)
            {
                switch (id)
                {
                    case 0: return this.subjectKeyIdentifier;
                    // Date and attribute are both optional, so position 1 may hold either one; the
                    // type tells them apart.
                    case 1:
                        if (type == Asn1Type.GeneralizedTime)
                        {
                            this.date = new Asn1Time();
                            return this.date;
                        }
                        if (type == Asn1Type.Sequence)
                        {
                            this.otherKeyAttribute = new EncodedValue();
                            return this.otherKeyAttribute;
                        }
                        break;
                    case 2:
                        // Position 2 can only be the attribute, and only when a date took position
                        // 1.
                        if (this.date != null && type == Asn1Type.Sequence)
                        {
                            this.otherKeyAttribute = new EncodedValue();
                            return this.otherKeyAttribute;
                        }
                        break;
                }
                return null;
            }

            void IAsn1Node.LoadContents(byte[] data, int start, int length)
            {
            }

            void IAsn1Node.EndLoading()
            {
            }

            /// <summary>
            /// Absent optional fields are not written at all, which keeps the positions GetChild expects
            /// when the entry is read back.
            /// </summary>
            void IAsn1Node.EncodeTo(DerEncoder serializer)
            {
                var list = new ArrayList();

                list.Add(this.subjectKeyIdentifier);
                if (this.date != null)
                    list.Add(this.date);
                if (this.otherKeyAttribute != null)
                    list.Add(this.otherKeyAttribute);

                serializer.WriteConstructed(Asn1Type.Sequence, list);
            }

            private Asn1Time date;
            private EncodedValue otherKeyAttribute;
            private readonly OCTET_STRING subjectKeyIdentifier = new OCTET_STRING();
        }

        public RecipientEncryptedKey()
        {
        }

        void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int id)
        {
            BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
        }

        IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int id)
        {
            switch (id)
            {
                // Id 0 has two meanings: before any key-identifier form it is the
                // issuer-and-serial form, and after one it is the encrypted key.
                case 0:
                    if (this.recipientKeyIdentifier == null)
                    {
                        this.recipientIdentifier = new SubjectIdentifier(SubjectIdentifierType.IssuerAndSerialNumber);
                        return this.recipientIdentifier.CreateIssuerAndSerialNumberNode();
                    }
                    else
                    {
                        this.encryptedKey = new OCTET_STRING();
                        return this.encryptedKey;
                    }

                // Id 65536 selects the key-identifier form, wrapped as tag 0 around a sequence,
                // the same wrapping EncodeTo writes.
                case 65536:
                    this.recipientKeyIdentifier = new RecipientKeyIdentifier();
                    return new ImplicitTaggedNode(this.recipientKeyIdentifier, 0, Asn1Type.Sequence);

                // Id 1 is the encrypted key only after the issuer-and-serial form; otherwise
                // nothing is expected there.
                case 1:
                    if (this.recipientKeyIdentifier == null)
                    {
                        this.encryptedKey = new OCTET_STRING();
                        return this.encryptedKey;
                    }
                    break;
            }

            return null;
        }

        void IAsn1Node.LoadContents(byte[] data, int start, int length)
        {

        }

        /// <summary>
        /// Runs after the contents are read, so RecipientIdentifier yields an identifier for either form; the date
        /// and attribute are not carried into it.
        /// </summary>
        void IAsn1Node.EndLoading()
        {
            if (this.recipientKeyIdentifier != null)
                this.recipientIdentifier = this.recipientKeyIdentifier.GetSubjectIdentifier();
        }

        void IAsn1Node.EncodeTo(DerEncoder serializer)
        {
            if (this.recipientKeyIdentifier == null)
            {
                serializer.WriteSequence(new IAsn1Node[] { this.recipientIdentifier.CreateIssuerAndSerialNumberNode(), this.encryptedKey });
            }
            else
            {
                serializer.WriteSequence(new IAsn1Node[] { new ImplicitTaggedNode(this.recipientKeyIdentifier, 0, Asn1Type.Sequence), this.encryptedKey });
            }
        }

        public SubjectIdentifier RecipientIdentifier
        {
            get { return this.recipientIdentifier; }
        }

        public byte[] EncryptedKey
        {
            get { return this.encryptedKey.Contents; }
        }

        private SubjectIdentifier recipientIdentifier;
        private RecipientKeyIdentifier recipientKeyIdentifier;
        private OCTET_STRING encryptedKey;
    }
}
