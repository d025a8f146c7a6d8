/*
 * Abstract range base supplying StartDate to the end-date, numbered and no-end ranges.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class RecurrenceRangeBaseType {
        public System.DateTime StartDate;
        protected RecurrenceRangeBaseType() {
        }
    }
}
