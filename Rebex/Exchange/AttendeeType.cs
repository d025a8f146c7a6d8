/*
 * One attendee: a mailbox, a response type and three optional times, each value field guarded by
 * its own Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AttendeeType {
        public Rebex.Exchange.EmailAddressType Mailbox;
        public Rebex.Exchange.ResponseTypeType ResponseType;
        public bool ResponseTypeSpecified;
        public System.DateTime LastResponseTime;
        public bool LastResponseTimeSpecified;
        /// <summary>
        /// ProposedStart and ProposedEnd are independent; nothing here requires both or checks
        /// their order.
        /// </summary>
        public System.DateTime ProposedStart;
        public bool ProposedStartSpecified;
        public System.DateTime ProposedEnd;
        public bool ProposedEndSpecified;
        public AttendeeType() {
        }
    }
}
