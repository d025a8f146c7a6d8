/*
 * Attachment holding raw Content bytes and an optional contact-photo flag besides the inherited
 * metadata.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class FileAttachmentType : Rebex.Exchange.AttachmentType {
        public bool IsContactPhoto;
        public bool IsContactPhotoSpecified;
        public byte[] Content;
        public FileAttachmentType() {
        }
    }
}
