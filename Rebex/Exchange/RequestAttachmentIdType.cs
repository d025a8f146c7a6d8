/*
 * Attachment id holding one Id string; AttachmentIdType extends it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RequestAttachmentIdType : Rebex.Exchange.BaseItemIdType {
        public string Id;
        public RequestAttachmentIdType() {
        }
    }
}
