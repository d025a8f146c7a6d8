/*
 * Converts "Ascending" or "Descending" into SortDirectionType. Short forms such as "Asc" and other
 * casings are not accepted, and they throw InvalidOperationException, as null does.
 */
namespace Rebex.Exchange {
    internal class SortDirectionTypeParser {
        public SortDirectionTypeParser() {
        }
        public static SortDirectionType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Ascending") return SortDirectionType.Ascending;
                if (text == "Descending") return SortDirectionType.Descending;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SortDirectionType'.", value));
        }
    }
}
