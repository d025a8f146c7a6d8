/*
 * Tag Value string with an IsExplicit flag that defaults to false.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RetentionTagType {
        public bool IsExplicit;
        public string Value;
        public RetentionTagType() {
        }
    }
}
