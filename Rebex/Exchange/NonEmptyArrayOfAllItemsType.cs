/*
 * Wraps an ItemType array whose elements may be any ItemType subclass.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class NonEmptyArrayOfAllItemsType {
        public Rebex.Exchange.ItemType[] Items;
        public NonEmptyArrayOfAllItemsType() {
        }
    }
}
