/*
 * Pairs an ExtendedPropertyType, whose Value is an untyped object, with attribution strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ExtendedPropertyAttributedValueType {
        public Rebex.Exchange.ExtendedPropertyType Value;
        public string[] Attributions;
        public ExtendedPropertyAttributedValueType() {
        }
    }
}
