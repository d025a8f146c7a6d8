/*
 * Converts "HardDelete", "SoftDelete" or "MoveToDeletedItems" into DisposalType by ordinal
 * comparison, with no default value. Anything else, null included, raises
 * InvalidOperationException with the input quoted in the message.
 */
namespace Rebex.Exchange {
    internal class DisposalTypeParser {
        public DisposalTypeParser() {
        }
        public static DisposalType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "HardDelete") return DisposalType.HardDelete;
                if (text == "SoftDelete") return DisposalType.SoftDelete;
                if (text == "MoveToDeletedItems") return DisposalType.MoveToDeletedItems;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DisposalType'.", value));
        }
    }
}
