/*
 * Generic extension that returns a value's Description attribute text. If the value is null it
 * returns an empty string; if no attribute is found it returns ToString().
 */
using System.ComponentModel;

namespace LS.Extensions
{
    public static class EnumExtension
    {
        public static string GetDescription<T>(this T value)
        {
            if (value is null)
                return string.Empty;

            // The ?. covers values with no field of that name. For example, an undefined enum
            // value 5 looks up a field named "5", finds none, and returns "5".
            var listItem = value.GetType().GetField(value.ToString())
                   ?.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (listItem == null || listItem.Length == 0)
            {
                return value.ToString();
            }
            return listItem[0].Description;
        }
    }
}
