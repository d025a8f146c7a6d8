/*
 * Response object with no members of its own; SmartResponseType extends it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class SmartResponseBaseType : Rebex.Exchange.ResponseObjectType {
        public SmartResponseBaseType() {
        }
    }
}
