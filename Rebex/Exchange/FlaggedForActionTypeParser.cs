using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class FlaggedForActionTypeParser
    {
        public FlaggedForActionTypeParser()
        {
        }

        /// <summary>
        /// Converts a follow-up flag name to FlaggedForActionType. Matching is case-sensitive, so
        /// "fyi" fails while "FYI" succeeds. Null or unknown text throws.
        /// </summary>
        public static FlaggedForActionType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is built once and then reused through a static field shared with the
                // other converters' tables.
                if (StringSwitchTables.FlaggedForActionTypeValues == null)
                {
                    // The capacity of 11 matches the number of entries, and each number must equal
                    // a case label in the switch below.
                    StringSwitchTables.FlaggedForActionTypeValues = new Dictionary<string, int>(11)
                    {
                        {
                            "Any",
                            0
                        },
                        {
                            "Call",
                            1
                        },
                        {
                            "DoNotForward",
                            2
                        },
                        {
                            "FollowUp",
                            3
                        },
                        {
                            "FYI",
                            4
                        },
                        {
                            "Forward",
                            5
                        },
                        {
                            "NoResponseNecessary",
                            6
                        },
                        {
                            "Read",
                            7
                        },
                        {
                            "Reply",
                            8
                        },
                        {
                            "ReplyToAll",
                            9
                        },
                        {
                            "Review",
                            10
                        }
                    };
                }
                // For example, "ReplyToAll" gives index 9, which returns ReplyToAll. Any name not
                // listed skips the switch and throws.
                if (StringSwitchTables.FlaggedForActionTypeValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return FlaggedForActionType.Any;
                        case 1:
                            return FlaggedForActionType.Call;
                        case 2:
                            return FlaggedForActionType.DoNotForward;
                        case 3:
                            return FlaggedForActionType.FollowUp;
                        case 4:
                            return FlaggedForActionType.FYI;
                        case 5:
                            return FlaggedForActionType.Forward;
                        case 6:
                            return FlaggedForActionType.NoResponseNecessary;
                        case 7:
                            return FlaggedForActionType.Read;
                        case 8:
                            return FlaggedForActionType.Reply;
                        case 9:
                            return FlaggedForActionType.ReplyToAll;
                        case 10:
                            return FlaggedForActionType.Review;
                    }
                }
            }
            // A null value appears as empty quotes in the message.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'FlaggedForActionType'.", value));
        }
    }
}
