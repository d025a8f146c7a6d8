/*
 * One email entry keyed by EmailAddressKeyType; the address is in Value, and MailboxType is
 * optional through its Specified flag.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EmailAddressDictionaryEntryType {
        public Rebex.Exchange.EmailAddressKeyType Key;
        public string Name;
        public string RoutingType;
        public Rebex.Exchange.MailboxTypeType MailboxType;
        public bool MailboxTypeSpecified;
        public string Value;
        public EmailAddressDictionaryEntryType() {
        }
    }
}
