/*
 * Contact extracted as an entity: names, a contact string and arrays of phones, URLs, emails and
 * addresses, each null unless set.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ContactEntityType : Rebex.Exchange.EntityType {
        public string PersonName;
        public string BusinessName;
        public Rebex.Exchange.PhoneType[] PhoneNumbers;
        public string[] Urls;
        public string[] EmailAddresses;
        public string[] Addresses;
        public string ContactString;
        public ContactEntityType() {
        }
    }
}
