/*
 * Holds group and persona arrays side by side, with no link between them here.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ImItemListType {
        public Rebex.Exchange.ImGroupType[] Groups;
        public Rebex.Exchange.PersonaType[] Personas;
        public ImItemListType() {
        }
    }
}
