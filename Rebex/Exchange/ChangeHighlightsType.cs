/*
 * Records changes to location, start and end; each change flag and each new time has its own
 * Specified flag, so eight booleans describe three changes.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ChangeHighlightsType {
        public bool HasLocationChanged;
        public bool HasLocationChangedSpecified;
        /// <summary>
        /// Location is a string, so it is simply null when absent.
        /// </summary>
        public string Location;
        public bool HasStartTimeChanged;
        public bool HasStartTimeChangedSpecified;
        public System.DateTime Start;
        public bool StartSpecified;
        public bool HasEndTimeChanged;
        public bool HasEndTimeChangedSpecified;
        public System.DateTime End;
        public bool EndSpecified;
        public ChangeHighlightsType() {
        }
    }
}
