/*
 * Group with a display name, a GroupType string, a store id, an array of ItemIdType correlation
 * keys, extended properties and an SMTP address string.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ImGroupType {
        public string DisplayName;
        public string GroupType;
        public Rebex.Exchange.ItemIdType ExchangeStoreId;
        public Rebex.Exchange.ItemIdType[] MemberCorrelationKey;
        public Rebex.Exchange.NonEmptyArrayOfExtendedPropertyType ExtendedProperties;
        public string SmtpAddress;
        public ImGroupType() {
        }
    }
}
