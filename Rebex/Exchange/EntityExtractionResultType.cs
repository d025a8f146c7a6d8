/*
 * Extraction results grouped by kind into seven arrays, each null when that kind is absent; every
 * element type derives from EntityType, so each element carries a Position array.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EntityExtractionResultType {
        public Rebex.Exchange.AddressEntityType[] Addresses;
        public Rebex.Exchange.MeetingSuggestionType[] MeetingSuggestions;
        public Rebex.Exchange.TaskSuggestionType[] TaskSuggestions;
        public Rebex.Exchange.EmailAddressEntityType[] EmailAddresses;
        public Rebex.Exchange.ContactEntityType[] Contacts;
        public Rebex.Exchange.UrlEntityType[] Urls;
        public Rebex.Exchange.PhoneEntityType[] PhoneNumbers;
        public EntityExtractionResultType() {
        }
    }
}
