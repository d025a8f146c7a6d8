/*
 * Calls, through reflection, the parameterless method named by the converter parameter on the
 * bound value, and returns the children of the first JSON token that method yields; converting
 * back is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Newtonsoft.Json.Linq;

namespace Ralvorix.TestTools.App.Converters
{
    public class ComplexPropertyMethodToValueConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            var methodName = parameter as string;
            if (value == null || methodName == null)
                return null;

            // The empty type array limits the lookup to an overload that takes no parameters.
            MethodInfo? method = value.GetType().GetMethod(methodName, new Type[] { });
            if (method == null)
                return null;

            // The method's return value must be castable to IEnumerable<JToken>, or this cast
            // throws.
            IEnumerable<JToken> response = (IEnumerable<JToken>)method.Invoke(value, new object[] { });
            return response.First().Children();
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotSupportedException(
                GetType().Name + " can only be used for one way conversion."
            );
        }
    }
}
