/*
 * Id made of RootItemId and RootItemChangeKey strings, the same pair AttachmentIdType adds.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RootItemIdType : Rebex.Exchange.BaseItemIdType {
        public string RootItemId;
        public string RootItemChangeKey;
        public RootItemIdType() {
        }
    }
}
