/*
 * Converts the shape name "IdOnly", "Default" or "AllProperties" into DefaultShapeNamesType by
 * exact, case-sensitive equality. Null, empty or any other name, such as "default", ends in an
 * InvalidOperationException naming the value.
 */
namespace Rebex.Exchange {
    internal class DefaultShapeNamesTypeParser {
        public DefaultShapeNamesTypeParser() {
        }
        public static DefaultShapeNamesType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "IdOnly") return DefaultShapeNamesType.IdOnly;
                if (text == "Default") return DefaultShapeNamesType.Default;
                if (text == "AllProperties") return DefaultShapeNamesType.AllProperties;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DefaultShapeNamesType'.", value));
        }
    }
}
