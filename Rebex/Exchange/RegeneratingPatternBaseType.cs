/*
 * Abstract base of the daily, weekly, monthly and yearly regenerating patterns, inheriting
 * Interval.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class RegeneratingPatternBaseType : Rebex.Exchange.IntervalRecurrencePatternBaseType {
        protected RegeneratingPatternBaseType() {
        }
    }
}
