/*
 * Maps "Best", "HTML" and "Text" to the BodyTypeResponseType member of the same name by exact,
 * case-sensitive comparison, so "html" or "Html" is rejected.
 */
namespace Rebex.Exchange {
    internal class BodyTypeResponseTypeParser {
        public BodyTypeResponseTypeParser() {
        }
        public static BodyTypeResponseType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Best") return BodyTypeResponseType.Best;
                if (text == "HTML") return BodyTypeResponseType.HTML;
                if (text == "Text") return BodyTypeResponseType.Text;
            }
            // Null also lands here, and string.Format shows it as empty quotes.
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'BodyTypeResponseType'.", value));
        }
    }
}
