/*
 * Property addressed by a PathToExtendedFieldType; Value is object, so readers must type-test it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ExtendedPropertyType {
        public Rebex.Exchange.PathToExtendedFieldType ExtendedFieldURI;
        public object Value;
        public ExtendedPropertyType() {
        }
    }
}
