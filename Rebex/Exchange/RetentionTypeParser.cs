/*
 * Converts "Delete" or "Archive" into RetentionType. Matching is exact and case-sensitive, and
 * null or other text throws InvalidOperationException quoting the value.
 */
namespace Rebex.Exchange {
    internal class RetentionTypeParser {
        public RetentionTypeParser() {
        }
        public static RetentionType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Delete") return RetentionType.Delete;
                if (text == "Archive") return RetentionType.Archive;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'RetentionType'.", value));
        }
    }
}
