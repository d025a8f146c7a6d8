/*
 * Converts one of four reason names into DisableReasonType, returning at the first exact match.
 */
namespace Rebex.Exchange {
    internal class DisableReasonTypeParser {
        public DisableReasonTypeParser() {
        }
        public static DisableReasonType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "NoReason") return DisableReasonType.NoReason;
                if (text == "OutlookClientPerformance") return DisableReasonType.OutlookClientPerformance;
                // Casing must match exactly: "OWAClientPerformance" matches here, while
                // "OwaClientPerformance" matches nothing and reaches the throw below.
                if (text == "OWAClientPerformance") return DisableReasonType.OWAClientPerformance;
                if (text == "MobileClientPerformance") return DisableReasonType.MobileClientPerformance;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DisableReasonType'.", value));
        }
    }
}
