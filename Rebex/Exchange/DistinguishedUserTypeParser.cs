using System;

namespace Rebex.Exchange
{
    internal class DistinguishedUserTypeParser
    {
        public DistinguishedUserTypeParser()
        {
        }

        /// <summary>
        /// Accepts only "Default" or "Anonymous", case-sensitive. Null or other text throws.
        /// </summary>
        public static DistinguishedUserType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "Default")
                {
                    return DistinguishedUserType.Default;
                }
                if (text == "Anonymous")
                {
                    return DistinguishedUserType.Anonymous;
                }
            }
            // A null value appears as empty quotes.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DistinguishedUserType'.", value));
        }
    }
}
