using System;

namespace Rebex.Exchange
{
    internal class DeliverMeetingRequestsTypeParser
    {
        public DeliverMeetingRequestsTypeParser()
        {
        }

        /// <summary>
        /// Maps the meeting request delivery setting from one of four exact names. Null or anything
        /// else throws.
        /// </summary>
        public static DeliverMeetingRequestsType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "DelegatesOnly")
                {
                    return DeliverMeetingRequestsType.DelegatesOnly;
                }
                if (text == "DelegatesAndMe")
                {
                    return DeliverMeetingRequestsType.DelegatesAndMe;
                }
                if (text == "DelegatesAndSendInformationToMe")
                {
                    return DeliverMeetingRequestsType.DelegatesAndSendInformationToMe;
                }
                if (text == "NoForward")
                {
                    return DeliverMeetingRequestsType.NoForward;
                }
            }
            // The message carries the rejected text; null shows as ''.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DeliverMeetingRequestsType'.", value));
        }
    }
}
