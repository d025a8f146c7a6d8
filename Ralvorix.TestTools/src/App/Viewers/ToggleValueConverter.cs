using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace App.Viewers
{
    /// <summary>
    /// Converts a value according to a True- and a FalseValue
    /// </summary>
    public sealed class ToggleValueConverter : IValueConverter
    {
        public object TrueValue { get; set; }
        public object FalseValue { get; set; }
        /// <summary>
        /// Conversion back is off by default, and ConvertBack throws until
        /// SetConvertBackEnabled(true) is called.
        /// </summary>
        private bool _convertBackEnabled = false;

        public bool GetConvertBackEnabled()
        {
            return _convertBackEnabled;
        }

        public void SetConvertBackEnabled(bool value)
        {
            _convertBackEnabled = value;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object returnvalue = null;
            // Any non-bool input, including null, yields null.
            if (value is bool)
            {
                var correctParam = false;
                // Passing ToggleMode.Reversed as the parameter swaps the two values. Any other
                // parameter keeps the normal mapping.
                if (parameter is ToggleMode)
                {
                    correctParam = (ToggleMode) parameter == ToggleMode.Reversed;
                }

                if (correctParam)
                {
                    returnvalue = (bool) value ? (object) this.FalseValue : (object) this.TrueValue;
                }
                else
                {
                    returnvalue = (bool) value ? (object) this.TrueValue : (object) this.FalseValue;
                }
            }

            return returnvalue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!GetConvertBackEnabled())
            {
                throw new InvalidOperationException("Converter is configured not to conver back");
            }

            // Null maps back to true only when TrueValue itself is null.
            if (value == null)
            {
                return this.TrueValue == null;
            }

            bool returnValue = false;
            // A value counts as true only if it has the same runtime type as TrueValue. Strings
            // are compared ignoring case, so "Visible" matches "visible". Everything else,
            // including FalseValue, maps to false.
            if (this.TrueValue != null && value.GetType() == this.TrueValue.GetType())
            {
                if (value is string)
                {
                    returnValue = value.ToString().Equals(this.TrueValue.ToString(), StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    returnValue = value.Equals(this.TrueValue);
                }
            }
            return returnValue;
        }
    }
}
