/*
 * Converts "ExtensionCallback", "CallerIdentity" or "ScopedToken" into ClientAccessTokenTypeType
 * with an ordinal string switch.
 */
namespace Rebex.Exchange {
    internal class ClientAccessTokenTypeTypeParser {
        public ClientAccessTokenTypeTypeParser() {
        }
        public static ClientAccessTokenTypeType Parse(string value) {
            string text;
            if ((text = value) != null) {
                // Each case returns at once. Text that matches no case, including the empty
                // string, drops out of the switch to the throw, and null reaches the throw by
                // skipping the switch.
                switch (text) {
                case "ExtensionCallback":return ClientAccessTokenTypeType.ExtensionCallback;
                case "CallerIdentity":return ClientAccessTokenTypeType.CallerIdentity;
                case "ScopedToken":return ClientAccessTokenTypeType.ScopedToken;}
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ClientAccessTokenTypeType'.", value));
        }
    }
}
