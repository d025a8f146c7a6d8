using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// A collection of <see cref="EncodedValue"/>es.
    /// </summary>
    [ComVisible(false)]
    public class CryptographicAttributeValueCollection : CryptographicCollection, IAsn1Node
    {
        /// <summary>
        /// Internal constructor, so only code in this assembly creates instances.
        /// </summary>
        internal CryptographicAttributeValueCollection()
            : base(Asn1Type.Set)
        {}

        /// <summary>
        /// Each call creates a new EncodedValue, passes it to AddItem and returns that same instance, ignoring
        /// type, tag and index.
        /// </summary>
        IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool explicitTag, int index)
        {
            IAsn1Node node = new EncodedValue();
            base.AddItem(node);
            return node;
        }

        /// <summary>
        /// Gets the <see cref="EncodedValue"/> at the specified index.
        /// </summary>
        /// <value>The <see cref="EncodedValue"/>.</value>
        public byte[] this[int index]
        {
            // Returns the Encoded of the element rather than the EncodedValue itself. The cast throws if the
            // element at index is not an EncodedValue.
            get { return ((EncodedValue)base[index]).Encoded; }
        }

        /// <summary>
        /// Copies the elements of the collection to a value array starting at the specified index.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The zero-based index in the destination array at which copying begins.</param>
        public new void CopyTo(byte[][] array, int index)
        {
            // the elements are EncodedValue nodes: their encodings are copied
            for (int i = 0; i < Count; i++)
                array[index + i] = this[i];
        }
    }
}
