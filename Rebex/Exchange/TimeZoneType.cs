/*
 * Zone described by a BaseOffset string and two TimeChangeType entries for standard and daylight.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TimeZoneType {
        public string BaseOffset;
        public Rebex.Exchange.TimeChangeType Standard;
        public Rebex.Exchange.TimeChangeType Daylight;
        public string TimeZoneName;
        public TimeZoneType() {
        }
    }
}
