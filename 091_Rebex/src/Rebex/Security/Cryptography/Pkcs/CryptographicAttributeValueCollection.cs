using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// A collection of <see cref="EO"/>es.
    /// </summary>
    [ComVisible(false)]
    public class CryptographicAttributeValueCollection : CryptographicCollection, WW
    {
        /// <summary>
        /// Internal constructor, so only code in this assembly creates instances.
        /// </summary>
        internal CryptographicAttributeValueCollection()
            : base(Asn1Type.Set)
        {}

        /// <summary>
        /// Each call creates a new EO, passes it to ZL and returns that same instance, ignoring
        /// type, tag and index.
        /// </summary>
        WW WW.GK(Asn1Type type, bool explicitTag, int index)
        {
            WW node = new EO();
            base.ZL(node);
            return node;
        }

        /// <summary>
        /// Gets the <see cref="EO"/> at the specified index.
        /// </summary>
        /// <value>The <see cref="EO"/>.</value>
        public byte[] this[int index]
        {
            // Returns the R of the element rather than the EO itself. The cast throws if the
            // element at index is not an EO.
            get { return ((EO)base[index]).R; }
        }

        /// <summary>
        /// Copies the elements of the collection to a value array starting at the specified index.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The zero-based index in the destination array at which copying begins.</param>
        public new void CopyTo(byte[][] array, int index)
        {
            // the elements are EO nodes: their encodings are copied
            for (int i = 0; i < Count; i++)
                array[index + i] = this[i];
        }
    }
}
