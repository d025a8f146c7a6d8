/*
 * Wraps one EmailAddressType Mailbox, null until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class SingleRecipientType {
        public Rebex.Exchange.EmailAddressType Mailbox;
        public SingleRecipientType() {
        }
    }
}
