/*
 * Memberless base of EmailAddressType; it is not abstract, so it can be instantiated.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class BaseEmailAddressType {
        public BaseEmailAddressType() {
        }
    }
}
