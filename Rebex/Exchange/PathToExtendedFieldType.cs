/*
 * Path to an extended field built from a property set choice, set id, tag, name and id; only
 * DistinguishedPropertySetId and PropertyId have Specified flags, while PropertyType always holds
 * a value.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PathToExtendedFieldType : Rebex.Exchange.BasePathToElementType {
        public Rebex.Exchange.DistinguishedPropertySetType DistinguishedPropertySetId;
        public bool DistinguishedPropertySetIdSpecified;
        public string PropertySetId;
        public string PropertyTag;
        public string PropertyName;
        public int PropertyId;
        public bool PropertyIdSpecified;
        public Rebex.Exchange.MapiPropertyTypeType PropertyType;
        public PathToExtendedFieldType() {
        }
    }
}
