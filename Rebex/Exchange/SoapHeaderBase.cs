/*
 * Memberless, non-abstract base of RequestServerVersionHeader.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class SoapHeaderBase {
        public SoapHeaderBase() {
        }
    }
}
