/*
 * Wraps an array of ExtendedPropertyType, each with its own path and untyped Value.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class NonEmptyArrayOfExtendedPropertyType {
        public Rebex.Exchange.ExtendedPropertyType[] ExtendedProperty;
        public NonEmptyArrayOfExtendedPropertyType() {
        }
    }
}
