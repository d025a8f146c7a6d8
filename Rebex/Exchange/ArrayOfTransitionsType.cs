/*
 * Groups TransitionType objects of any subclass under one Id string.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ArrayOfTransitionsType {
        public Rebex.Exchange.TransitionType[] Items;
        public string Id;
        public ArrayOfTransitionsType() {
        }
    }
}
