using System;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    internal class MailTipTypesParser
    {
        public MailTipTypesParser()
        {
        }

        /// <summary>
        /// Maps a mail tip kind. "All" is converted as a single name of its own, not expanded into
        /// the other kinds.
        /// </summary>
        public static MailTipTypes Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                // The table is built on first use and then reused.
                if (StringSwitchTables.MailTipTypesValues == null)
                {
                    // The capacity of 11 equals the entry count, and each number must equal a case
                    // label below.
                    StringSwitchTables.MailTipTypesValues = new Dictionary<string, int>(11)
                    {
                        {
                            "All",
                            0
                        },
                        {
                            "OutOfOfficeMessage",
                            1
                        },
                        {
                            "MailboxFullStatus",
                            2
                        },
                        {
                            "CustomMailTip",
                            3
                        },
                        {
                            "ExternalMemberCount",
                            4
                        },
                        {
                            "TotalMemberCount",
                            5
                        },
                        {
                            "MaxMessageSize",
                            6
                        },
                        {
                            "DeliveryRestriction",
                            7
                        },
                        {
                            "ModerationStatus",
                            8
                        },
                        {
                            "InvalidRecipient",
                            9
                        },
                        {
                            "Scope",
                            10
                        }
                    };
                }
                // For example, "ModerationStatus" gives index 8, which returns ModerationStatus.
                // Unlisted names throw.
                if (StringSwitchTables.MailTipTypesValues.TryGetValue(text, out int index))
                {
                    switch (index)
                    {
                        case 0:
                            return MailTipTypes.All;
                        case 1:
                            return MailTipTypes.OutOfOfficeMessage;
                        case 2:
                            return MailTipTypes.MailboxFullStatus;
                        case 3:
                            return MailTipTypes.CustomMailTip;
                        case 4:
                            return MailTipTypes.ExternalMemberCount;
                        case 5:
                            return MailTipTypes.TotalMemberCount;
                        case 6:
                            return MailTipTypes.MaxMessageSize;
                        case 7:
                            return MailTipTypes.DeliveryRestriction;
                        case 8:
                            return MailTipTypes.ModerationStatus;
                        case 9:
                            return MailTipTypes.InvalidRecipient;
                        case 10:
                            return MailTipTypes.Scope;
                    }
                }
            }
            // A null value appears as '' in the message.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'MailTipTypes'.", value));
        }
    }
}
