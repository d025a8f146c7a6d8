/*
 * Mailbox address with name, routing type and optional ItemId; MailboxType alone needs a Specified
 * flag, as the other fields are references.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EmailAddressType : Rebex.Exchange.BaseEmailAddressType {
        public string Name;
        public string EmailAddress;
        public string RoutingType;
        public Rebex.Exchange.MailboxTypeType MailboxType;
        public bool MailboxTypeSpecified;
        public Rebex.Exchange.ItemIdType ItemId;
        public string OriginalDisplayName;
        public EmailAddressType() {
        }
    }
}
