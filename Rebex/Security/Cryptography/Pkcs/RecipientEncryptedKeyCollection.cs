using System.Security.Cryptography.X509Certificates;
using System.Numerics;

namespace Rebex.Security.Cryptography.Pkcs
{
    internal class RecipientEncryptedKeyCollection : CryptographicCollection, IAsn1Node
    {
        public RecipientEncryptedKeyCollection()
            : base(Asn1Type.Sequence)
        {
        }

        /// <summary>
        /// Type, tag and id are ignored, so each element in the sequence is decoded as a new RecipientEncryptedKey.
        /// </summary>
        IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int id)
        {
            var value = new RecipientEncryptedKey();
            AddItem(value);
            return value;
        }

        public new RecipientEncryptedKey this[int index]
        {
            get { return (RecipientEncryptedKey)base[index]; }
        }
    }
}
