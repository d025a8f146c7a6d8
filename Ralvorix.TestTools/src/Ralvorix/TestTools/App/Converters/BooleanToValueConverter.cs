using System;
using System.Globalization;
using System.Windows.Data;

namespace Ralvorix.TestTools.App.Converters
{
    /// <summary>
    /// Maps a bool to TrueValue or FalseValue; with CanConvertBack set, maps back by comparing only
    /// against TrueValue.
    /// </summary>
    public class BooleanToValueConverter : IValueConverter
    {
        //
        //     Gets or sets the object to use when the input or output value is true.
        //
        //
        //     Returns System.Object. The value to use when the input or output value is true.
        public object TrueValue { get; set; }
        //
        //     Gets or sets the object to use when the input or output value is false.
        //
        //
        //     Returns System.Object. The object to use when the input or output value is false.
        public object FalseValue { get; set; }
        //
        //     Gets or sets a value that indicates whether converting back is allowed.
        //
        //
        //     Returns System.Boolean. true if values may be converted back to a bool;
        //     otherwise false. The default is false.
        public bool CanConvertBack { get; set; }

        //
        //     Converts a bool value to a user-specified object.
        //
        //     value: The bool value to be converted.
        //
        //     targetType: The requested type of the returned object.
        //
        //     parameter: An Inverted value; Inverted.Yes swaps TrueValue and FalseValue.
        //
        //     culture: Not used.
        //
        //
        //     Returns System.Object. If value is true, TrueValue is returned; otherwise
        //     FalseValue is returned. Returns null if value is not a bool.
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            object result = null;
            // Any input that is not a bool, including null, yields null rather than FalseValue.
            if (value is bool)
            {
                bool isInverted = false;
                // A parameter that is null or not an Inverted value leaves the mapping uninverted.
                if (parameter is Inverted) isInverted = (Inverted)parameter == Inverted.Yes;
                if (isInverted)
                    result = (bool)value ? FalseValue : TrueValue;
                else
                    result = (bool)value ? TrueValue : FalseValue;
            }
            return result;
        }

        //
        //     Converts a user-specified object back to a bool value.
        //
        //     value: The object to be converted.
        //
        //     targetType: The requested type of the returned object.
        //
        //     parameter: Not used.
        //
        //     culture: Not used.
        //
        //
        //     Returns System.Object. true if the object equals TrueValue; otherwise false.
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // CanConvertBack defaults to false, so a two-way binding throws here unless it is set.
            if (!CanConvertBack)
                throw new InvalidOperationException("Converter is configured not to conver back");

            // A null input counts as true only when TrueValue is itself null.
            if (value == null)
                return TrueValue == null;

            bool isMatch = false;
            // Runtime types must match exactly, so an int 1 against a TrueValue of long 1 gives
            // false.
            if (TrueValue != null && value.GetType() == TrueValue.GetType())
            {
                // Strings match ignoring case, so "YES" matches a TrueValue of "yes".
                if (value is string)
                    isMatch = value.ToString().Equals(TrueValue.ToString(), StringComparison.InvariantCultureIgnoreCase);
                else
                    isMatch = value.Equals(TrueValue);
            }

            return isMatch;
        }
    }
}
