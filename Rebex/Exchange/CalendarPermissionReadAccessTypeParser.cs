using System;

namespace Rebex.Exchange
{
    internal class CalendarPermissionReadAccessTypeParser
    {
        public CalendarPermissionReadAccessTypeParser()
        {
        }

        /// <summary>
        /// Maps calendar read access from four exact names. "None" is a valid value, while null
        /// throws.
        /// </summary>
        public static CalendarPermissionReadAccessType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "None")
                {
                    return CalendarPermissionReadAccessType.None;
                }
                if (text == "TimeOnly")
                {
                    return CalendarPermissionReadAccessType.TimeOnly;
                }
                if (text == "TimeAndSubjectAndLocation")
                {
                    return CalendarPermissionReadAccessType.TimeAndSubjectAndLocation;
                }
                if (text == "FullDetails")
                {
                    return CalendarPermissionReadAccessType.FullDetails;
                }
            }
            // A null value appears as '' in the message.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'CalendarPermissionReadAccessType'.", value));
        }
    }
}
