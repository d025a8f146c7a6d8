/*
 * Response object with no members; the meeting registration responses extend it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class WellKnownResponseObjectType : Rebex.Exchange.ResponseObjectType {
        public WellKnownResponseObjectType() {
        }
    }
}
