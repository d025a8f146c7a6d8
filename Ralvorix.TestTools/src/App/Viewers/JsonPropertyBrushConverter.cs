using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Newtonsoft.Json.Linq;

namespace App.Viewers
{
    /// <summary>
    /// Converts a JSON property to a brush with a different color for the different value types
    /// </summary>
    public sealed class JsonPropertyBrushConverter : IValueConverter
    {
        /// <summary>
        /// The brushes are static, so every converter instance shares them.
        /// </summary>
        private static readonly Brush BooleanBrush =  new SolidColorBrush(Colors.DarkRed);
        private static readonly Brush StringBrush = new SolidColorBrush(Colors.LightSeaGreen);
        private static readonly Brush NumberBrush = new SolidColorBrush(Colors.DarkGoldenrod);
        private static readonly Brush NullBrush = new SolidColorBrush(Colors.OrangeRed);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a JProperty is coloured, and only by the type of its value. Objects, arrays,
            // dates and other token types fall through.
            var jprop = value as JProperty;
            if (jprop!=null)
                switch (jprop.Value.Type)
                {
                    case JTokenType.String:
                        return StringBrush;
                    case JTokenType.Integer:
                    case JTokenType.Float:
                        return NumberBrush;
                    case JTokenType.Boolean:
                        return BooleanBrush;
                    case JTokenType.Null:
                        return NullBrush;
            }
            // For any other input, or an uncoloured value type, the input itself is returned
            // rather than a brush.
            return value;
       }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(GetType().Name + " can only be used for one way conversion.");
        }
    }
}
