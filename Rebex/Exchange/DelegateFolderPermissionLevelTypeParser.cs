using System;

namespace Rebex.Exchange
{
    internal class DelegateFolderPermissionLevelTypeParser
    {
        public DelegateFolderPermissionLevelTypeParser()
        {
        }

        /// <summary>
        /// Maps a delegate folder permission level. "None" is a valid member, not a missing value;
        /// null text still throws.
        /// </summary>
        public static DelegateFolderPermissionLevelType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "None")
                {
                    return DelegateFolderPermissionLevelType.None;
                }
                if (text == "Editor")
                {
                    return DelegateFolderPermissionLevelType.Editor;
                }
                if (text == "Reviewer")
                {
                    return DelegateFolderPermissionLevelType.Reviewer;
                }
                if (text == "Author")
                {
                    return DelegateFolderPermissionLevelType.Author;
                }
                if (text == "Custom")
                {
                    return DelegateFolderPermissionLevelType.Custom;
                }
            }
            // Reached for null, empty or unrecognized text.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DelegateFolderPermissionLevelType'.", value));
        }
    }
}
