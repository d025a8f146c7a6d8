/*
 * Pairs an array of string Values with attribution strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class StringArrayAttributedValueType {
        public string[] Values;
        public string[] Attributions;
        public StringArrayAttributedValueType() {
        }
    }
}
