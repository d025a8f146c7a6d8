/*
 * Accepts only the exact text "ConversationTopic" and returns that StandardGroupByType member.
 * Every other input, null and empty included, throws InvalidOperationException.
 */
namespace Rebex.Exchange {
    internal class StandardGroupByTypeParser {
        public StandardGroupByTypeParser() {
        }
        public static StandardGroupByType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "ConversationTopic") return StandardGroupByType.ConversationTopic;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'StandardGroupByType'.", value));
        }
    }
}
