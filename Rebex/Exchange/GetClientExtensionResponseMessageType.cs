/*
 * Response carrying client extensions plus a RawMasterTableXml string kept as text, not parsed
 * into objects.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetClientExtensionResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.ClientExtensionType[] ClientExtensions;
        public string RawMasterTableXml;
        public GetClientExtensionResponseMessageType() {
        }
    }
}
