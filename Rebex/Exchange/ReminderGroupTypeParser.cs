using System;

namespace Rebex.Exchange
{
    internal class ReminderGroupTypeParser
    {
        public ReminderGroupTypeParser()
        {
        }

        /// <summary>
        /// Accepts only "Calendar" or "Task", with the exact casing. Null or any other text throws.
        /// </summary>
        public static ReminderGroupType Parse(string value)
        {
            string text;
            if ((text = value) != null)
            {
                if (text == "Calendar")
                {
                    return ReminderGroupType.Calendar;
                }
                if (text == "Task")
                {
                    return ReminderGroupType.Task;
                }
            }
            // A null value appears as ''.
            throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ReminderGroupType'.", value));
        }
    }
}
