/*
 * Attachment embedding a whole ItemType, which may itself have attachments.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ItemAttachmentType : Rebex.Exchange.AttachmentType {
        public Rebex.Exchange.ItemType Item;
        public ItemAttachmentType() {
        }
    }
}
