/*
 * Pairs a PersonaPhoneNumberType value with the attribution strings attached to it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PhoneNumberAttributedValueType {
        public Rebex.Exchange.PersonaPhoneNumberType Value;
        public string[] Attributions;
        public PhoneNumberAttributedValueType() {
        }
    }
}
