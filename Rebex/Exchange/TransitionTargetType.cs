/*
 * Target given by a TransitionTargetKindType kind and a Value string.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TransitionTargetType {
        public Rebex.Exchange.TransitionTargetKindType Kind;
        public string Value;
        public TransitionTargetType() {
        }
    }
}
