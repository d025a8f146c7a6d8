/*
 * Response message carrying one PersonaType, null by default, besides the inherited
 * ResponseMessageType status fields.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AddNewImContactToGroupResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.PersonaType Persona;
        public AddNewImContactToGroupResponseMessageType() {
        }
    }
}
