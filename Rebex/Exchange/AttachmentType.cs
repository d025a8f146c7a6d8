/*
 * Attachment metadata shared by the file, item and reference attachment types, which all derive
 * from it.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AttachmentType {
        public Rebex.Exchange.AttachmentIdType AttachmentId;
        public string Name;
        public string ContentType;
        public string ContentId;
        public string ContentLocation;
        /// <summary>
        /// SizeSpecified is needed because an empty attachment and an unset size both read as 0.
        /// </summary>
        public int Size;
        public bool SizeSpecified;
        public System.DateTime LastModifiedTime;
        public bool LastModifiedTimeSpecified;
        public bool IsInline;
        public bool IsInlineSpecified;
        public AttachmentType() {
        }
    }
}
