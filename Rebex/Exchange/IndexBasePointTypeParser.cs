/*
 * Converts "Beginning" or "End" into IndexBasePointType. The comparison is exact and
 * case-sensitive, so null or any other text, such as "end", throws InvalidOperationException.
 */
namespace Rebex.Exchange {
    internal class IndexBasePointTypeParser {
        public IndexBasePointTypeParser() {
        }
        public static IndexBasePointType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Beginning") return IndexBasePointType.Beginning;
                if (text == "End") return IndexBasePointType.End;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'IndexBasePointType'.", value));
        }
    }
}
