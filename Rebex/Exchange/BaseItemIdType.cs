/*
 * Abstract, memberless root for item and attachment ids, so reading Id needs a downcast.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class BaseItemIdType {
        protected BaseItemIdType() {
        }
    }
}
