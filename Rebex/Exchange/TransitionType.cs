/*
 * Non-abstract transition base holding only its To target.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TransitionType {
        public Rebex.Exchange.TransitionTargetType To;
        public TransitionType() {
        }
    }
}
