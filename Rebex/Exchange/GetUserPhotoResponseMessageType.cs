/*
 * Response with PictureData bytes and a HasChanged flag; nothing here ties the flag to whether
 * bytes are present.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetUserPhotoResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public bool HasChanged;
        public byte[] PictureData;
        public GetUserPhotoResponseMessageType() {
        }
    }
}
