/*
 * Extracted phone entity with OriginalPhoneString, PhoneString and Type strings; PhoneType has the
 * same three but no inheritance link.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PhoneEntityType : Rebex.Exchange.EntityType {
        public string OriginalPhoneString;
        public string PhoneString;
        public string Type;
        public PhoneEntityType() {
        }
    }
}
