/*
 * One header as a HeaderName and Value string pair.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class InternetHeaderType {
        public string HeaderName;
        public string Value;
        public InternetHeaderType() {
        }
    }
}
