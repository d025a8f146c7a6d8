/*
 * One phone entry keyed by PhoneNumberKeyType, with the number in Value.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PhoneNumberDictionaryEntryType {
        public Rebex.Exchange.PhoneNumberKeyType Key;
        public string Value;
        public PhoneNumberDictionaryEntryType() {
        }
    }
}
