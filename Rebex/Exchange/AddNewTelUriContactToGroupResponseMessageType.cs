/*
 * Same shape as AddNewImContactToGroupResponseMessageType, a ResponseMessageType with one
 * PersonaType field, yet a distinct type.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AddNewTelUriContactToGroupResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.PersonaType Persona;
        public AddNewTelUriContactToGroupResponseMessageType() {
        }
    }
}
