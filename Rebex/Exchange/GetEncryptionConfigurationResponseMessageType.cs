/*
 * Response with four configuration strings; ImageBase64 stays Base64 text here and is not decoded
 * to bytes.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetEncryptionConfigurationResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public string ImageBase64;
        public string EmailText;
        public string PortalText;
        public string DisclaimerText;
        public GetEncryptionConfigurationResponseMessageType() {
        }
    }
}
