/*
 * Converts the action "Install", "Uninstall" or "Configure" into SetClientExtensionActionIdType.
 * Whole strings are compared, so "Uninstall" does not match the "Install" test; null, empty or
 * unlisted text throws InvalidOperationException.
 */
namespace Rebex.Exchange {
    internal class SetClientExtensionActionIdTypeParser {
        public SetClientExtensionActionIdTypeParser() {
        }
        public static SetClientExtensionActionIdType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Install") return SetClientExtensionActionIdType.Install;
                if (text == "Uninstall") return SetClientExtensionActionIdType.Uninstall;
                if (text == "Configure") return SetClientExtensionActionIdType.Configure;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SetClientExtensionActionIdType'.", value));
        }
    }
}
