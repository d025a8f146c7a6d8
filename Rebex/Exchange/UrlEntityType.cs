/*
 * Extracted entity holding one Url string plus the inherited Position.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class UrlEntityType : Rebex.Exchange.EntityType {
        public string Url;
        public UrlEntityType() {
        }
    }
}
