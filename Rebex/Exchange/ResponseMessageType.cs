/*
 * Status part shared by every response message type here; ResponseClass has no Specified flag, so
 * it always holds a value, while code and link key are optional.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ResponseMessageType {
        public string MessageText;
        public Rebex.Exchange.ResponseCodeType ResponseCode;
        public bool ResponseCodeSpecified;
        public int DescriptiveLinkKey;
        public bool DescriptiveLinkKeySpecified;
        public Rebex.Exchange.MessageXmlType MessageXml;
        public Rebex.Exchange.ResponseClassType ResponseClass;
        public ResponseMessageType() {
        }
    }
}
