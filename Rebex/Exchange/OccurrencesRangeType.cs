/*
 * Occurrence range with optional Start, End, Count and CompareOriginalStartTime, each gated by a
 * Specified flag so any subset can be present.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class OccurrencesRangeType {
        public System.DateTime Start;
        public bool StartSpecified;
        public System.DateTime End;
        public bool EndSpecified;
        public int Count;
        public bool CountSpecified;
        public bool CompareOriginalStartTime;
        public bool CompareOriginalStartTimeSpecified;
        public OccurrencesRangeType() {
        }
    }
}
