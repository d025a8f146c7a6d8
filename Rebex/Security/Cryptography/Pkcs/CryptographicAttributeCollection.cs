using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
    /// <summary>
    /// A collection of <see cref="AttributeNode"/>s.
    /// </summary>
    [ComVisible(false)]
    public class CryptographicAttributeCollection : CryptographicCollection, IAsn1Node
    {
        internal CryptographicAttributeCollection()
            : base(Asn1Type.Set)
        {}

        /// <summary>
        /// Each call creates a new AttributeNode, passes it to AddItem and returns that
        /// instance, ignoring type, tag and index.
        /// </summary>
        IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool explicitTag, int index)
        {
            IAsn1Node node = new AttributeNode();
            AddItem(node);
            return node;
        }

        /// <summary>
        /// Gets or sets the <see cref="AttributeNode"/> at the specified index.
        /// </summary>
        /// <value>The <see cref="AttributeNode"/>.</value>
        public new AttributeNode this[int index]
        {
            get { return (AttributeNode)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Gets the <see cref="AttributeNode"/> with the specified object identifier.
        /// </summary>
        /// <value>The <see cref="AttributeNode"/>.</value>
        public AttributeNode this[string oid]
        {
            get
            {
                // Matching is exact, case-sensitive equality on the dotted OID string. When
                // several attributes share an OID the first one wins, and null is returned when
                // none match.
                if (oid == null) throw new System.ArgumentNullException("oid");
                foreach (AttributeNode node in this)
                if (node.ObjectIdentifier.Value == oid) return node;
                return null;
            }
        }

        /// <summary>
        /// Adds a <see cref="AttributeNode"/>.
        /// </summary>
        /// <param name="attribute">The <see cref="AttributeNode"/>.</param>
        public new void Add(AttributeNode attribute)
        {
            // A null attribute is rejected here before it reaches AddItem.
            if (attribute == null) throw new System.ArgumentNullException("attribute");
            AddItem(attribute);
        }

        /// <summary>
        /// Remove the <see cref="AttributeNode"/> from the collection.
        /// </summary>
        /// <param name="attribute">The <see cref="AttributeNode"/>.</param>
        public new void Remove(AttributeNode attribute)
        {
            if (attribute == null) throw new System.ArgumentNullException("attribute");
            base.RemoveItem(attribute);
        }

        /// <summary>
        /// Removes every attribute with a matching OID, not just the first, and does nothing when
        /// none match.
        /// </summary>
        internal void RemoveByOid(string oid)
        {
            if (oid == null) throw new System.ArgumentNullException("oid");

            for (int i = 0; i < Count; i++)
            if (this[i].ObjectIdentifier.Value == oid)
            {
                RemoveItemAt(i);
                // Stepping i back means the same position is tested again after RemoveItemAt, so the loop
                // examines whatever now sits at index i.
                i--;
            }
        }

        /// <summary>
        /// Copies the elements of the collection to a value array starting at the specified index.
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The zero-based index in the destination array at which copying begins.</param>
        public new void CopyTo(AttributeNode[] array, int index)
        {
            base.CopyTo(array, index);
        }
    }
}
