/*
 * Converts "FilterByUser" or "FilterByDate" into UMCDRFilterByType. Matching is whole-string and
 * case-sensitive, so null, empty, "User" or other text throws InvalidOperationException.
 */
namespace Rebex.Exchange {
    internal class UMCDRFilterByTypeParser {
        public UMCDRFilterByTypeParser() {
        }
        public static UMCDRFilterByType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "FilterByUser") return UMCDRFilterByType.FilterByUser;
                if (text == "FilterByDate") return UMCDRFilterByType.FilterByDate;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'UMCDRFilterByType'.", value));
        }
    }
}
