/*
 * Converts "CreateNew", "Update" or "UpdateOrCreate" into CreateActionType. The tests compare
 * whole strings, so "UpdateOrCreate" fails the "Update" test and matches the next one; other input
 * throws.
 */
namespace Rebex.Exchange {
    internal class CreateActionTypeParser {
        public CreateActionTypeParser() {
        }
        public static CreateActionType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "CreateNew") return CreateActionType.CreateNew;
                if (text == "Update") return CreateActionType.Update;
                if (text == "UpdateOrCreate") return CreateActionType.UpdateOrCreate;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'CreateActionType'.", value));
        }
    }
}
