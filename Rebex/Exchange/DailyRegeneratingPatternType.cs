/*
 * Regenerating pattern with only the Interval inherited via RegeneratingPatternBaseType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class DailyRegeneratingPatternType : Rebex.Exchange.RegeneratingPatternBaseType {
        public DailyRegeneratingPatternType() {
        }
    }
}
