/*
 * Adds no members to ReferenceItemResponseType, so its type alone is the distinction.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class SuppressReadReceiptType : Rebex.Exchange.ReferenceItemResponseType {
        public SuppressReadReceiptType() {
        }
    }
}
