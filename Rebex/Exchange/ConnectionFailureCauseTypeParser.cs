using System;

namespace Rebex.Exchange
{
    internal class ConnectionFailureCauseTypeParser
    {
        public ConnectionFailureCauseTypeParser()
        {
        }

        /// <summary>
        /// Maps a call connection failure cause. "None" is a valid member, while null text throws.
        /// </summary>
        public static ConnectionFailureCauseType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The split between if checks and a switch does not affect the result, because all
                // five names are distinct.
                if (text == "None")
                {
                    return ConnectionFailureCauseType.None;
                }
                if (text == "UserBusy")
                {
                    return ConnectionFailureCauseType.UserBusy;
                }
                if (text == "NoAnswer")
                {
                    return ConnectionFailureCauseType.NoAnswer;
                }
                switch (text)
                {
                    case "Unavailable":
                        return ConnectionFailureCauseType.Unavailable;
                    case "Other":
                        return ConnectionFailureCauseType.Other;
                }
            }
            // Reached for null or unknown causes.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ConnectionFailureCauseType'.", value));
        }
    }
}
