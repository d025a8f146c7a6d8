/*
 * Converts the quality name "Excellent", "Good", "Fair" or "Poor" into SuggestionQuality by exact,
 * case-sensitive comparison, returning on the first match. Null, empty or other text throws
 * InvalidOperationException quoting the value.
 */
namespace Rebex.Exchange {
    internal class SuggestionQualityParser {
        public SuggestionQualityParser() {
        }
        public static SuggestionQuality Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Excellent") return SuggestionQuality.Excellent;
                if (text == "Good") return SuggestionQuality.Good;
                if (text == "Fair") return SuggestionQuality.Fair;
                if (text == "Poor") return SuggestionQuality.Poor;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SuggestionQuality'.", value));
        }
    }
}
