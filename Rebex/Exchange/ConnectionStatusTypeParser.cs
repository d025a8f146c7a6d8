using System;

namespace Rebex.Exchange
{
    internal class ConnectionStatusTypeParser
    {
        public ConnectionStatusTypeParser()
        {
        }

        /// <summary>
        /// Accepts only "OK" or "Closed", exact casing. "Ok" throws.
        /// </summary>
        public static ConnectionStatusType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "OK")
                {
                    return ConnectionStatusType.OK;
                }
                if (text == "Closed")
                {
                    return ConnectionStatusType.Closed;
                }
            }
            // Reached for null or for any other text.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ConnectionStatusType'.", value));
        }
    }
}
