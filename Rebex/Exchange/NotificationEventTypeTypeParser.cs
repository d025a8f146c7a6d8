/*
 * Converts one of seven exact event names, such as "NewMailEvent", into NotificationEventTypeType.
 * A string-to-index table is built on the first non-null call and kept in the shared
 * StringSwitchTables.NotificationEventTypeTypeValues field, and a switch then turns the index into
 * the member. Any other text, or null, throws.
 */
using System.Collections.Generic;
namespace Rebex.Exchange {
    internal class NotificationEventTypeTypeParser {
        public NotificationEventTypeTypeParser() {
        }
        public static NotificationEventTypeType Parse(string value) {
            string text;
            if ((text = value) != null) {
                // The table is filled once, while the shared field is null. Capacity 7 matches the
                // seven keys, and each key's number equals its position in this list.
                if (StringSwitchTables.NotificationEventTypeTypeValues == null) {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(7);
                    dictionary.Add("CopiedEvent", 0);
                    dictionary.Add("CreatedEvent", 1);
                    dictionary.Add("DeletedEvent", 2);
                    dictionary.Add("ModifiedEvent", 3);
                    dictionary.Add("MovedEvent", 4);
                    dictionary.Add("NewMailEvent", 5);
                    dictionary.Add("FreeBusyChangedEvent", 6);
                    StringSwitchTables.NotificationEventTypeTypeValues = dictionary;
                }
                // The lookup is ordinal and case-sensitive. "FreeBusyChangedEvent" gives 6, which
                // case 6 returns as FreeBusyChangedEvent even though that case is listed first.
                // "newmailevent" finds nothing and falls to the throw.
                if (StringSwitchTables.NotificationEventTypeTypeValues.TryGetValue(text, out int index)) switch (index) {
                        case 6:return NotificationEventTypeType.FreeBusyChangedEvent;
                        case 0:return NotificationEventTypeType.CopiedEvent;
                        case 1:return NotificationEventTypeType.CreatedEvent;
                        case 2:return NotificationEventTypeType.DeletedEvent;
                        case 3:return NotificationEventTypeType.ModifiedEvent;
                        case 4:return NotificationEventTypeType.MovedEvent;
                        case 5:return NotificationEventTypeType.NewMailEvent;
                    }
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'NotificationEventTypeType'.", value));
        }
    }
}
