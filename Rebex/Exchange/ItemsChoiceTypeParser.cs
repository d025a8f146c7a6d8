using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class ItemsChoiceTypeParser
    {
        public ItemsChoiceTypeParser()
        {
        }

        /// <summary>
        /// Maps a notification event element name to ItemsChoiceType. Case-sensitive; null throws.
        /// </summary>
        public static ItemsChoiceType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is built once on first use.
                if (StringSwitchTables.ItemsChoiceTypeValues == null)
                {
                    // The capacity of 8 equals the entry count, and each number must equal a case
                    // label below.
                    StringSwitchTables.ItemsChoiceTypeValues = new Dictionary<string, int>(8)
                    {
                        {
                            "CopiedEvent",
                            0
                        },
                        {
                            "CreatedEvent",
                            1
                        },
                        {
                            "DeletedEvent",
                            2
                        },
                        {
                            "FreeBusyChangedEvent",
                            3
                        },
                        {
                            "ModifiedEvent",
                            4
                        },
                        {
                            "MovedEvent",
                            5
                        },
                        {
                            "NewMailEvent",
                            6
                        },
                        {
                            "StatusEvent",
                            7
                        }
                    };
                }
                // For example, "NewMailEvent" gives index 6, which returns NewMailEvent. Unlisted
                // names throw.
                if (StringSwitchTables.ItemsChoiceTypeValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return ItemsChoiceType.CopiedEvent;
                        case 1:
                            return ItemsChoiceType.CreatedEvent;
                        case 2:
                            return ItemsChoiceType.DeletedEvent;
                        case 3:
                            return ItemsChoiceType.FreeBusyChangedEvent;
                        case 4:
                            return ItemsChoiceType.ModifiedEvent;
                        case 5:
                            return ItemsChoiceType.MovedEvent;
                        case 6:
                            return ItemsChoiceType.NewMailEvent;
                        case 7:
                            return ItemsChoiceType.StatusEvent;
                    }
                }
            }
            // A null value appears as ''.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemsChoiceType'.", value));
        }
    }
}
