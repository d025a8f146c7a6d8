using System.Collections;

namespace Rebex.Security.Cryptography.Pkcs
{
    internal class TR : WW
    {
        private class RecipientKeyIdentifier : WW
        {
            public RecipientKeyIdentifier()
            {
            }

            public SubjectIdentifier GetSubjectIdentifier()
            {
                return new SubjectIdentifier(this.subjectKeyIdentifier);
            }

            void WW.UK(Asn1Type type, bool isConstructed, int id)
            {
                HO.IT(Asn1Type.Sequence, type, isConstructed);
            }

            WW WW.GK(Asn1Type type, bool isConstructed, int id)
            {
                switch (id)
                {
                    case 0: return this.subjectKeyIdentifier;
                    // Date and attribute are both optional, so position 1 may hold either one; the
                    // type tells them apart.
                    case 1:
                        if (type == Asn1Type.GeneralizedTime)
                        {
                            this.date = new XO();
                            return this.date;
                        }
                        if (type == Asn1Type.Sequence)
                        {
                            this.otherKeyAttribute = new EO();
                            return this.otherKeyAttribute;
                        }
                        break;
                    case 2:
                        // Position 2 can only be the attribute, and only when a date took position
                        // 1.
                        if (this.date != null && type == Asn1Type.Sequence)
                        {
                            this.otherKeyAttribute = new EO();
                            return this.otherKeyAttribute;
                        }
                        break;
                }
                return null;
            }

            void WW.LK(byte[] data, int start, int length)
            {
            }

            void WW.NK()
            {
            }

            /// <summary>
            /// Absent optional fields are not written at all, which keeps the positions GK expects
            /// when the entry is read back.
            /// </summary>
            void WW.EK(PO serializer)
            {
                var list = new ArrayList();

                list.Add(this.subjectKeyIdentifier);
                if (this.date != null)
                    list.Add(this.date);
                if (this.otherKeyAttribute != null)
                    list.Add(this.otherKeyAttribute);

                serializer.L(Asn1Type.Sequence, list);
            }

            private XO date;
            private EO otherKeyAttribute;
            private readonly OCTET_STRING subjectKeyIdentifier = new OCTET_STRING();
        }

        public TR()
        {
        }

        void WW.UK(Asn1Type type, bool isConstructed, int id)
        {
            HO.IT(Asn1Type.Sequence, type, isConstructed);
        }

        WW WW.GK(Asn1Type type, bool isConstructed, int id)
        {
            switch (id)
            {
                // Id 0 has two meanings: before any key-identifier form it is the
                // issuer-and-serial form, and after one it is the encrypted key.
                case 0:
                    if (this.recipientKeyIdentifier == null)
                    {
                        this.recipientIdentifier = new SubjectIdentifier(SubjectIdentifierType.IssuerAndSerialNumber);
                        return this.recipientIdentifier.DH();
                    }
                    else
                    {
                        this.encryptedKey = new OCTET_STRING();
                        return this.encryptedKey;
                    }

                // Id 65536 selects the key-identifier form, wrapped as tag 0 around a sequence,
                // the same wrapping EK writes.
                case 65536:
                    this.recipientKeyIdentifier = new RecipientKeyIdentifier();
                    return new GO(this.recipientKeyIdentifier, 0, Asn1Type.Sequence);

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

        void WW.LK(byte[] data, int start, int length)
        {

        }

        /// <summary>
        /// Runs after the contents are read, so TZ yields an identifier for either form; the date
        /// and attribute are not carried into it.
        /// </summary>
        void WW.NK()
        {
            if (this.recipientKeyIdentifier != null)
                this.recipientIdentifier = this.recipientKeyIdentifier.GetSubjectIdentifier();
        }

        void WW.EK(PO serializer)
        {
            if (this.recipientKeyIdentifier == null)
            {
                serializer.U(new WW[] { this.recipientIdentifier.DH(), this.encryptedKey });
            }
            else
            {
                serializer.U(new WW[] { new GO(this.recipientKeyIdentifier, 0, Asn1Type.Sequence), this.encryptedKey });
            }
        }

        public SubjectIdentifier TZ
        {
            get { return this.recipientIdentifier; }
        }

        public byte[] JZ
        {
            get { return this.encryptedKey.R; }
        }

        private SubjectIdentifier recipientIdentifier;
        private RecipientKeyIdentifier recipientKeyIdentifier;
        private OCTET_STRING encryptedKey;
    }
}
