/*
 * Response object with no members of its own; two response types extend it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ReferenceItemResponseType : Rebex.Exchange.ResponseObjectType {
        public ReferenceItemResponseType() {
        }
    }
}
