/*
 * Field path identified by one ExceptionPropertyURIType value, with no Specified flag.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PathToExceptionFieldType : Rebex.Exchange.BasePathToElementType {
        public Rebex.Exchange.ExceptionPropertyURIType FieldURI;
        public PathToExceptionFieldType() {
        }
    }
}
