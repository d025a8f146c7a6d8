/*
 * Extracted entity holding one Address string plus the Position array from EntityType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AddressEntityType : Rebex.Exchange.EntityType {
        public string Address;
        public AddressEntityType() {
        }
    }
}
