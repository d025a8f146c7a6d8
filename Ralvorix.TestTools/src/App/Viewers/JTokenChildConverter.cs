using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace App.Viewers
{
    /// <summary>
    /// Converts an object by a given accessor method
    /// </summary>
    public sealed class JTokenChildConverter : IValueConverter
    {
        /// <summary>
        /// The parameter names a public parameterless method on the value's runtime type, and that
        /// method's return value is passed through unchanged.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var objValue = value;
            var strMethod = parameter as string;
            // A null value, a non-string parameter or an unknown method name gives null instead of
            // an error.
            if (objValue == null || strMethod == null)
                return null;

            var mthInfo = objValue.GetType().GetMethod(strMethod, new Type[] { });
            if (mthInfo == null)
                return null;

            var result = mthInfo.Invoke(objValue, new object[] { });

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(GetType().Name + " can only be used for one way conversion.");
        }
    }
}
