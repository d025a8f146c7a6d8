/*
 * One occurrence: its ItemId plus Start, End and OriginalStart, DateTimes without Specified flags
 * that default to DateTime.MinValue.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class OccurrenceInfoType {
        public Rebex.Exchange.ItemIdType ItemId;
        public System.DateTime Start;
        public System.DateTime End;
        public System.DateTime OriginalStart;
        public OccurrenceInfoType() {
        }
    }
}
