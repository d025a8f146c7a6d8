/*
 * Field path made of a DictionaryURIType value plus a FieldIndex string.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PathToIndexedFieldType : Rebex.Exchange.BasePathToElementType {
        public Rebex.Exchange.DictionaryURIType FieldURI;
        public string FieldIndex;
        public PathToIndexedFieldType() {
        }
    }
}
