/*
 * Response object adding an optional proposed start and end, each with its own Specified flag; the
 * accept, decline and tentative accept types derive from it.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MeetingRegistrationResponseObjectType : Rebex.Exchange.WellKnownResponseObjectType {
        public System.DateTime ProposedStart;
        public bool ProposedStartSpecified;
        public System.DateTime ProposedEnd;
        public bool ProposedEndSpecified;
        public MeetingRegistrationResponseObjectType() {
        }
    }
}
