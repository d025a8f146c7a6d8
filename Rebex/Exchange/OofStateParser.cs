/*
 * Converts "Disabled", "Enabled" or "Scheduled" into OofState by exact ordinal comparison. There
 * is no default, so null, empty or differently cased text throws InvalidOperationException.
 */
namespace Rebex.Exchange {
    internal class OofStateParser {
        public OofStateParser() {
        }
        public static OofState Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Disabled") return OofState.Disabled;
                if (text == "Enabled") return OofState.Enabled;
                if (text == "Scheduled") return OofState.Scheduled;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'OofState'.", value));
        }
    }
}
