/*
 * Abstract response base adding a ReferenceItemId to all the MessageType fields.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class ResponseObjectCoreType : Rebex.Exchange.MessageType {
        public Rebex.Exchange.ItemIdType ReferenceItemId;
        protected ResponseObjectCoreType() {
        }
    }
}
