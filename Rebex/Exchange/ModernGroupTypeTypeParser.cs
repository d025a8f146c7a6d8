/*
 * Converts "None", "Private", "Secret" or "Public" into ModernGroupTypeType, matching whole
 * strings with case. Null, empty or other text throws InvalidOperationException, whose message
 * quotes the value and names the target type.
 */
namespace Rebex.Exchange {
    internal class ModernGroupTypeTypeParser {
        public ModernGroupTypeTypeParser() {
        }
        public static ModernGroupTypeType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "None") return ModernGroupTypeType.None;
                if (text == "Private") return ModernGroupTypeType.Private;
                if (text == "Secret") return ModernGroupTypeType.Secret;
                if (text == "Public") return ModernGroupTypeType.Public;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ModernGroupTypeType'.", value));
        }
    }
}
