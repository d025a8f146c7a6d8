/*
 * Base for extracted entities, carrying an array of EmailPositionType positions.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EntityType {
        public Rebex.Exchange.EmailPositionType[] Position;
        public EntityType() {
        }
    }
}
