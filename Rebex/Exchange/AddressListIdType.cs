/*
 * Folder id variant holding a single Id string, with no ChangeKey unlike FolderIdType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AddressListIdType : Rebex.Exchange.BaseFolderIdType {
        public string Id;
        public AddressListIdType() {
        }
    }
}
