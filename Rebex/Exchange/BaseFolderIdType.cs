/*
 * Abstract, memberless root for folder ids; callers must downcast to read any Id.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class BaseFolderIdType {
        protected BaseFolderIdType() {
        }
    }
}
