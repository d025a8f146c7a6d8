using System;
using System.Globalization;
using System.Windows.Data;
using Newtonsoft.Json.Linq;

namespace App.Viewers
{
    /// <summary>
    /// Converts a JSON value to its display text, quoting strings and showing nulls as text
    /// </summary>
    public sealed class ListTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var jVal = value as JValue;
            // Strings are wrapped in double quotes, so the string "5" shows as "5" in quotes and
            // stays apart from the number 5. A JSON null shows as Null. Every other input is
            // returned as it is.
            if (jVal != null)
            {
                switch (jVal.Type)
                {
                    case JTokenType.String:
                        return $"\"{jVal.Value}\"";
                    case JTokenType.Null:
                        return "Null";
                }
               
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(GetType().Name + " can only be used for one way conversion.");
        }
    }
}
