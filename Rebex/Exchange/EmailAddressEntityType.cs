/*
 * Extracted entity holding one EmailAddress string plus the inherited Position.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EmailAddressEntityType : Rebex.Exchange.EntityType {
        public string EmailAddress;
        public EmailAddressEntityType() {
        }
    }
}
