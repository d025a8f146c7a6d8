using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class CalendarPermissionLevelTypeParser
    {
        public CalendarPermissionLevelTypeParser()
        {
        }

        /// <summary>
        /// Maps a calendar permission level. Compared with the folder permission converter, this
        /// set adds the two FreeBusy levels, for 12 names in all.
        /// </summary>
        public static CalendarPermissionLevelType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is built on the first call and then reused from the static field.
                if (StringSwitchTables.CalendarPermissionLevelTypeValues == null)
                {
                    // The capacity of 12 equals the entry count, and each number must equal a case
                    // label below. The spelling "NoneditingAuthor" must be matched exactly.
                    StringSwitchTables.CalendarPermissionLevelTypeValues = new Dictionary<string, int>(12)
                    {
                        {
                            "None",
                            0
                        },
                        {
                            "Owner",
                            1
                        },
                        {
                            "PublishingEditor",
                            2
                        },
                        {
                            "Editor",
                            3
                        },
                        {
                            "PublishingAuthor",
                            4
                        },
                        {
                            "Author",
                            5
                        },
                        {
                            "NoneditingAuthor",
                            6
                        },
                        {
                            "Reviewer",
                            7
                        },
                        {
                            "Contributor",
                            8
                        },
                        {
                            "FreeBusyTimeOnly",
                            9
                        },
                        {
                            "FreeBusyTimeAndSubjectAndLocation",
                            10
                        },
                        {
                            "Custom",
                            11
                        }
                    };
                }
                // For example, "FreeBusyTimeOnly" gives index 9, which returns FreeBusyTimeOnly.
                // Unlisted text throws.
                if (StringSwitchTables.CalendarPermissionLevelTypeValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return CalendarPermissionLevelType.None;
                        case 1:
                            return CalendarPermissionLevelType.Owner;
                        case 2:
                            return CalendarPermissionLevelType.PublishingEditor;
                        case 3:
                            return CalendarPermissionLevelType.Editor;
                        case 4:
                            return CalendarPermissionLevelType.PublishingAuthor;
                        case 5:
                            return CalendarPermissionLevelType.Author;
                        case 6:
                            return CalendarPermissionLevelType.NoneditingAuthor;
                        case 7:
                            return CalendarPermissionLevelType.Reviewer;
                        case 8:
                            return CalendarPermissionLevelType.Contributor;
                        case 9:
                            return CalendarPermissionLevelType.FreeBusyTimeOnly;
                        case 10:
                            return CalendarPermissionLevelType.FreeBusyTimeAndSubjectAndLocation;
                        case 11:
                            return CalendarPermissionLevelType.Custom;
                    }
                }
            }
            // A null value is shown as ''.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'CalendarPermissionLevelType'.", value));
        }
    }
}
