using System;

namespace Rebex.Exchange
{
    internal class ContainmentModeTypeParser
    {
        public ContainmentModeTypeParser()
        {
        }

        /// <summary>
        /// Maps a containment mode for text search from five exact names. Null throws.
        /// </summary>
        public static ContainmentModeType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // This check gives the same result as a switch case.
                if (text == "FullString")
                {
                    return ContainmentModeType.FullString;
                }
                switch (text)
                {
                    case "Prefixed":
                        return ContainmentModeType.Prefixed;
                    case "Substring":
                        return ContainmentModeType.Substring;
                    case "PrefixOnWords":
                        return ContainmentModeType.PrefixOnWords;
                    case "ExactPhrase":
                        return ContainmentModeType.ExactPhrase;
                }
            }
            // Reached for null or unknown modes.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ContainmentModeType'.", value));
        }
    }
}
