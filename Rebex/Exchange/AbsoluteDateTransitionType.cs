/*
 * Transition pinned to a single DateTime, alongside the To target inherited from TransitionType.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AbsoluteDateTransitionType : Rebex.Exchange.TransitionType {
        public System.DateTime DateTime;
        public AbsoluteDateTransitionType() {
        }
    }
}
