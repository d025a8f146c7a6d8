/*
 * One address entry keyed by PhysicalAddressKeyType; the key has no Specified flag, so an unset
 * entry carries the enum's zero key.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PhysicalAddressDictionaryEntryType {
        public string Street;
        public string City;
        public string State;
        public string CountryOrRegion;
        public string PostalCode;
        public Rebex.Exchange.PhysicalAddressKeyType Key;
        public PhysicalAddressDictionaryEntryType() {
        }
    }
}
