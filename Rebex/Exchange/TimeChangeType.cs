/*
 * Time change with an Offset string, an untyped Rule object, a Time and a zone name.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TimeChangeType {
        public string Offset;
        public object Rule;
        public System.DateTime Time;
        public string TimeZoneName;
        public TimeChangeType() {
        }
    }
}
