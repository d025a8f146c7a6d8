/*
 * Phone number and its Type, both plain strings.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PersonaPhoneNumberType {
        public string Number;
        public string Type;
        public PersonaPhoneNumberType() {
        }
    }
}
