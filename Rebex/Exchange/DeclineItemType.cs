/*
 * Adds no members to MeetingRegistrationResponseObjectType; only the type differs from
 * AcceptItemType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class DeclineItemType : Rebex.Exchange.MeetingRegistrationResponseObjectType {
        public DeclineItemType() {
        }
    }
}
