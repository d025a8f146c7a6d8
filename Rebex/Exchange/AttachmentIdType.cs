/*
 * Attachment id: the Id from RequestAttachmentIdType plus RootItemId and RootItemChangeKey
 * strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AttachmentIdType : Rebex.Exchange.RequestAttachmentIdType {
        public string RootItemId;
        public string RootItemChangeKey;
        public AttachmentIdType() {
        }
    }
}
