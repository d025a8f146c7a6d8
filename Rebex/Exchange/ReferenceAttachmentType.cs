/*
 * Attachment adding an AttachLongPathName string to the inherited metadata.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ReferenceAttachmentType : Rebex.Exchange.AttachmentType {
        public string AttachLongPathName;
        public ReferenceAttachmentType() {
        }
    }
}
