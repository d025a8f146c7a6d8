/*
 * Pairs one string Value with an array of attribution strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AttributedStringType {
        public string Value;
        public string[] Attributions;
        public AttributedStringType() {
        }
    }
}
