/*
 * Converts "Dismiss" or "Snooze" into ReminderActionType by case-sensitive equality, returning at
 * once on a match. Null or any other text reaches the InvalidOperationException at the end.
 */
namespace Rebex.Exchange {
    internal class ReminderActionTypeParser {
        public ReminderActionTypeParser() {
        }
        public static ReminderActionType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Dismiss") return ReminderActionType.Dismiss;
                if (text == "Snooze") return ReminderActionType.Snooze;
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ReminderActionType'.", value));
        }
    }
}
