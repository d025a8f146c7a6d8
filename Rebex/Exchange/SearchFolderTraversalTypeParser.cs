using System;

namespace Rebex.Exchange
{
    internal class SearchFolderTraversalTypeParser
    {
        public SearchFolderTraversalTypeParser()
        {
        }

        /// <summary>
        /// Accepts only "Shallow" or "Deep", case-sensitive. Null or other text throws.
        /// </summary>
        public static SearchFolderTraversalType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "Shallow")
                {
                    return SearchFolderTraversalType.Shallow;
                }
                if (text == "Deep")
                {
                    return SearchFolderTraversalType.Deep;
                }
            }
            // The message names the expected type.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SearchFolderTraversalType'.", value));
        }
    }
}
