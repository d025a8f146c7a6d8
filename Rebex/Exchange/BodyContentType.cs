/*
 * Body text with a BodyTypeType format that has no Specified flag.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class BodyContentType {
        public string Value;
        public Rebex.Exchange.BodyTypeType BodyType;
        public BodyContentType() {
        }
    }
}
