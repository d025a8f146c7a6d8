using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class PhoneCallStateTypeParser
    {
        public PhoneCallStateTypeParser()
        {
        }

        /// <summary>
        /// Maps a phone call state name. Case-sensitive; null or unknown text throws.
        /// </summary>
        public static PhoneCallStateType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is created on the first call and then reused.
                if (StringSwitchTables.PhoneCallStateTypeValues == null)
                {
                    // The capacity of 8 equals the entry count, and each number must equal a case
                    // label below.
                    StringSwitchTables.PhoneCallStateTypeValues = new Dictionary<string, int>(8)
                    {
                        {
                            "Idle",
                            0
                        },
                        {
                            "Connecting",
                            1
                        },
                        {
                            "Alerted",
                            2
                        },
                        {
                            "Connected",
                            3
                        },
                        {
                            "Disconnected",
                            4
                        },
                        {
                            "Incoming",
                            5
                        },
                        {
                            "Transferring",
                            6
                        },
                        {
                            "Forwarding",
                            7
                        }
                    };
                }
                // For example, "Disconnected" gives index 4, which returns Disconnected. Unlisted
                // states throw.
                if (StringSwitchTables.PhoneCallStateTypeValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return PhoneCallStateType.Idle;
                        case 1:
                            return PhoneCallStateType.Connecting;
                        case 2:
                            return PhoneCallStateType.Alerted;
                        case 3:
                            return PhoneCallStateType.Connected;
                        case 4:
                            return PhoneCallStateType.Disconnected;
                        case 5:
                            return PhoneCallStateType.Incoming;
                        case 6:
                            return PhoneCallStateType.Transferring;
                        case 7:
                            return PhoneCallStateType.Forwarding;
                    }
                }
            }
            // A null value is shown as ''.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'PhoneCallStateType'.", value));
        }
    }
}
