using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class PermissionLevelTypeParser
    {
        public PermissionLevelTypeParser()
        {
        }

        /// <summary>
        /// Maps a folder permission level. This has the calendar set's names without the FreeBusy
        /// levels, so "Custom" is index 9 here, not 11.
        /// </summary>
        public static PermissionLevelType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is created once on first use.
                if (StringSwitchTables.PermissionLevelTypeValues == null)
                {
                    // The capacity of 10 equals the entry count, and each number must match a case
                    // label below.
                    StringSwitchTables.PermissionLevelTypeValues = new Dictionary<string, int>(10)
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
                            "Custom",
                            9
                        }
                    };
                }
                // For example, "Contributor" gives index 8, which returns Contributor. A FreeBusy
                // name is not in this table and throws.
                if (StringSwitchTables.PermissionLevelTypeValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return PermissionLevelType.None;
                        case 1:
                            return PermissionLevelType.Owner;
                        case 2:
                            return PermissionLevelType.PublishingEditor;
                        case 3:
                            return PermissionLevelType.Editor;
                        case 4:
                            return PermissionLevelType.PublishingAuthor;
                        case 5:
                            return PermissionLevelType.Author;
                        case 6:
                            return PermissionLevelType.NoneditingAuthor;
                        case 7:
                            return PermissionLevelType.Reviewer;
                        case 8:
                            return PermissionLevelType.Contributor;
                        case 9:
                            return PermissionLevelType.Custom;
                    }
                }
            }
            // A null value appears as empty quotes.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'PermissionLevelType'.", value));
        }
    }
}
