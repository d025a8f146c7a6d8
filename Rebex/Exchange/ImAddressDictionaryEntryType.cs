/*
 * One entry keyed by ImAddressKeyType with its address held in Value.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ImAddressDictionaryEntryType {
        public Rebex.Exchange.ImAddressKeyType Key;
        public string Value;
        public ImAddressDictionaryEntryType() {
        }
    }
}
