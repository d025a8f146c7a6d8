/*
 * Body text with its format and a truncation flag that IsTruncatedSpecified marks as present.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class BodyType {
        public Rebex.Exchange.BodyTypeType BodyTypeValue;
        public bool IsTruncated;
        public bool IsTruncatedSpecified;
        public string Value;
        public BodyType() {
        }
    }
}
