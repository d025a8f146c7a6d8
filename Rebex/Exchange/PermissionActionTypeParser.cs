using System;

namespace Rebex.Exchange
{
    internal class PermissionActionTypeParser
    {
        public PermissionActionTypeParser()
        {
        }

        /// <summary>
        /// Accepts "None", "Owned" or "All", case-sensitive. Null or other text throws.
        /// </summary>
        public static PermissionActionType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "None")
                {
                    return PermissionActionType.None;
                }
                if (text == "Owned")
                {
                    return PermissionActionType.Owned;
                }
                if (text == "All")
                {
                    return PermissionActionType.All;
                }
            }
            // The message names the expected type.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'PermissionActionType'.", value));
        }
    }
}
