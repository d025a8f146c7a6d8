/*
 * Folder id whose Id is a DistinguishedFolderIdNameType enum rather than a string, with an
 * optional Mailbox and ChangeKey.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class DistinguishedFolderIdType : Rebex.Exchange.BaseFolderIdType {
        public Rebex.Exchange.EmailAddressType Mailbox;
        public Rebex.Exchange.DistinguishedFolderIdNameType Id;
        public string ChangeKey;
        public DistinguishedFolderIdType() {
        }
    }
}
