using System;

namespace Rebex.Exchange
{
    internal class PermissionReadAccessTypeParser
    {
        public PermissionReadAccessTypeParser()
        {
        }

        /// <summary>
        /// Only "None" and "FullDetails" are valid here, unlike the four-level calendar variant.
        /// </summary>
        public static PermissionReadAccessType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "None")
                {
                    return PermissionReadAccessType.None;
                }
                if (text == "FullDetails")
                {
                    return PermissionReadAccessType.FullDetails;
                }
            }
            // Reached for null or for any other text.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'PermissionReadAccessType'.", value));
        }
    }
}
