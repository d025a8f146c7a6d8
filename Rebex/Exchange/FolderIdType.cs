/*
 * Folder id made of Id and ChangeKey strings, both null until set.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class FolderIdType : Rebex.Exchange.BaseFolderIdType {
        public string Id;
        public string ChangeKey;
        public FolderIdType() {
        }
    }
}
