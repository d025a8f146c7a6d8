/*
 * Field path identified by one UnindexedFieldURIType value.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PathToUnindexedFieldType : Rebex.Exchange.BasePathToElementType {
        public Rebex.Exchange.UnindexedFieldURIType FieldURI;
        public PathToUnindexedFieldType() {
        }
    }
}
