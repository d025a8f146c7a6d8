/*
 * Holds arbitrary XmlElement nodes as they are, without typed mapping.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MessageXmlType {
        public System.Xml.XmlElement[] Any;
        public MessageXmlType() {
        }
    }
}
