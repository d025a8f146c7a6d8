/*
 * Maps "None", "Known" or "All" to the ExternalAudience member of the same name. There is no
 * fallback value: null, empty or unknown text throws InvalidOperationException.
 */
namespace Rebex.Exchange {
    internal class ExternalAudienceParser {
        public ExternalAudienceParser() {
        }
        public static ExternalAudience Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "None") return ExternalAudience.None;
                if (text == "Known") return ExternalAudience.Known;
                if (text == "All") return ExternalAudience.All;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ExternalAudience'.", value));
        }
    }
}
