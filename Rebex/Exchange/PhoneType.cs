/*
 * Phone with the same three strings as PhoneEntityType, but no Position.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PhoneType {
        public string OriginalPhoneString;
        public string PhoneString;
        public string Type;
        public PhoneType() {
        }
    }
}
