/*
 * Response object adding nothing to MeetingRegistrationResponseObjectType; only its type tells it
 * apart from DeclineItemType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AcceptItemType : Rebex.Exchange.MeetingRegistrationResponseObjectType {
        public AcceptItemType() {
        }
    }
}
