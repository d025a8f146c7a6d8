/*
 * Response carrying an array of manifests, each an independent byte array.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetAppManifestsResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public byte[][] Manifests;
        public GetAppManifestsResponseMessageType() {
        }
    }
}
