/*
 * Abstract, memberless root of the three PathTo field types.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class BasePathToElementType {
        protected BasePathToElementType() {
        }
    }
}
