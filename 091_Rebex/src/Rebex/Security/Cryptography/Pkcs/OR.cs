using System.Security.Cryptography.X509Certificates;
using System.Numerics;

namespace Rebex.Security.Cryptography.Pkcs
{
    internal class OR : CryptographicCollection, WW
    {
        public OR()
            : base(Asn1Type.Sequence)
        {
        }

        /// <summary>
        /// Type, tag and id are ignored, so each element in the sequence is decoded as a new TR.
        /// </summary>
        WW WW.GK(Asn1Type type, bool isConstructed, int id)
        {
            var value = new TR();
            ZL(value);
            return value;
        }

        public new TR this[int index]
        {
            get { return (TR)base[index]; }
        }
    }
}
