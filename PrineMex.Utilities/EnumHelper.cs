using System;
using System.ComponentModel;

namespace PrineMex.Utilities
{
    public static class EnumHelper
    {
        /// <summary>
        ///     Gets the description attribute value for enum.
        /// </summary>
        public static string GetDescription<T>(this T value)
        {
            // Null gives an empty string rather than throwing.
            if (value == null)
            {
                return string.Empty;
            }

            var field = value.GetType().GetField(value.ToString());
            // Values with no matching field, such as combined flags, fall back to ToString.
            if (field == null)
            {
                return value.ToString();
            }

            var descriptionAttributes = (DescriptionAttribute[])field.GetCustomAttributes(
                typeof(DescriptionAttribute), false);
            return descriptionAttributes.Length > 0 ? descriptionAttributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Converts the string representation of the name or numeric value of one or
        ///     more enumerated constants to an equivalent enumerated object.
        /// </summary>
        public static T ParseEnum<T>(this string value)
        {
            // Case-insensitive; throws on a null, empty or unknown value.
            var output = (T)Enum.Parse(typeof(T), value, true);
            return output;
        }
    }
}
