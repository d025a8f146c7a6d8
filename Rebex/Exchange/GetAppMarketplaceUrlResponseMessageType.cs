/*
 * Response message whose one payload is the AppMarketplaceUrl string.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetAppMarketplaceUrlResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public string AppMarketplaceUrl;
        public GetAppMarketplaceUrlResponseMessageType() {
        }
    }
}
