/*
 * Item id made of Id and ChangeKey strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ItemIdType : Rebex.Exchange.BaseItemIdType {
        public string Id;
        public string ChangeKey;
        public ItemIdType() {
        }
    }
}
