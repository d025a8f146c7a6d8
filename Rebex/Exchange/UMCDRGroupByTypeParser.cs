/*
 * Converts "Day", "Month" or "Total" into UMCDRGroupByType by exact, case-sensitive comparison.
 * Plural or lowercase forms such as "Days" or "day", and null, throw InvalidOperationException.
 */
namespace Rebex.Exchange {
    internal class UMCDRGroupByTypeParser {
        public UMCDRGroupByTypeParser() {
        }
        public static UMCDRGroupByType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Day") return UMCDRGroupByType.Day;
                if (text == "Month") return UMCDRGroupByType.Month;
                if (text == "Total") return UMCDRGroupByType.Total;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'UMCDRGroupByType'.", value));
        }
    }
}
