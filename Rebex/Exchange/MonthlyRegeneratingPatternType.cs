/*
 * Regenerating pattern with only the Interval inherited via RegeneratingPatternBaseType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MonthlyRegeneratingPatternType : Rebex.Exchange.RegeneratingPatternBaseType {
        public MonthlyRegeneratingPatternType() {
        }
    }
}
