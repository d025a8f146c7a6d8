/*
 * Location with a display name, an annotation and an optional PersonaPostalAddressType, null when
 * no address is set.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EnhancedLocationType {
        public string DisplayName;
        public string Annotation;
        public Rebex.Exchange.PersonaPostalAddressType PostalAddress;
        public EnhancedLocationType() {
        }
    }
}
