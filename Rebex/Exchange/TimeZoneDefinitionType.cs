/*
 * Zone definition holding periods, a list of transition groups and a separate single transitions
 * list, all null until set, plus Id and Name.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TimeZoneDefinitionType {
        public Rebex.Exchange.PeriodType[] Periods;
        public Rebex.Exchange.ArrayOfTransitionsType[] TransitionsGroups;
        public Rebex.Exchange.ArrayOfTransitionsType Transitions;
        public string Id;
        public string Name;
        public TimeZoneDefinitionType() {
        }
    }
}
