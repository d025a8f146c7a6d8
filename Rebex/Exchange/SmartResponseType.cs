/*
 * Adds a NewBodyContent body; the reply, reply-all, forward and cancel types extend it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class SmartResponseType : Rebex.Exchange.SmartResponseBaseType {
        public Rebex.Exchange.BodyType NewBodyContent;
        public SmartResponseType() {
        }
    }
}
