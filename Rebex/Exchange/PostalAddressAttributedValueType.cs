/*
 * Pairs a PersonaPostalAddressType value with the attribution strings attached to it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PostalAddressAttributedValueType {
        public Rebex.Exchange.PersonaPostalAddressType Value;
        public string[] Attributions;
        public PostalAddressAttributedValueType() {
        }
    }
}
