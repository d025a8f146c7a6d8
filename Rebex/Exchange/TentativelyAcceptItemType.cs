/*
 * Adds no members to MeetingRegistrationResponseObjectType; only its type sets it apart.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TentativelyAcceptItemType : Rebex.Exchange.MeetingRegistrationResponseObjectType {
        public TentativelyAcceptItemType() {
        }
    }
}
