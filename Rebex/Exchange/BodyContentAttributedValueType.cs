/*
 * Pairs a BodyContentType value, null until set, with its attribution strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class BodyContentAttributedValueType {
        public Rebex.Exchange.BodyContentType Value;
        public string[] Attributions;
        public BodyContentAttributedValueType() {
        }
    }
}
