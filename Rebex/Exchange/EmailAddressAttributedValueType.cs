/*
 * Pairs one EmailAddressType value with the attribution strings attached to it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EmailAddressAttributedValueType {
        public Rebex.Exchange.EmailAddressType Value;
        public string[] Attributions;
        public EmailAddressAttributedValueType() {
        }
    }
}
