/*
 * Turns the exact text "Minimum" or "Maximum" into the matching AggregateType member. Comparison
 * is ordinal and case-sensitive, and null, empty or any other text throws
 * InvalidOperationException quoting the value.
 */
namespace Rebex.Exchange {
    internal class AggregateTypeParser {
        public AggregateTypeParser() {
        }
        public static AggregateType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Minimum") return AggregateType.Minimum;
                if (text == "Maximum") return AggregateType.Maximum;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'AggregateType'.", value));
        }
    }
}
