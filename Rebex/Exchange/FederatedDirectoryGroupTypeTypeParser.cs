/*
 * Converts "None", "Private", "Secret" or "Public" into FederatedDirectoryGroupTypeType by
 * case-sensitive equality, testing each in turn.
 */
namespace Rebex.Exchange {
    internal class FederatedDirectoryGroupTypeTypeParser {
        public FederatedDirectoryGroupTypeTypeParser() {
        }
        public static FederatedDirectoryGroupTypeType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "None") return FederatedDirectoryGroupTypeType.None;
                if (text == "Private") return FederatedDirectoryGroupTypeType.Private;
                if (text == "Secret") return FederatedDirectoryGroupTypeType.Secret;
                if (text == "Public") return FederatedDirectoryGroupTypeType.Public;
            }
            // Any other input stops here with InvalidOperationException. That includes null, which
            // the message shows as empty quotes, and lowercase forms such as "public".
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'FederatedDirectoryGroupTypeType'.", value));
        }
    }
}
