using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Newtonsoft.Json.Linq;

namespace App.Viewers
{
    /// <summary>
    /// Calls a given accessor method and returns the children of the first token it yields
    /// </summary>
    public sealed class JsonChildrenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var strMethod = parameter as string;
            if (value == null || strMethod == null)
            {
                return null;
            }

            var mthInfo = value.GetType().GetMethod(strMethod, new Type[] { });
            if (mthInfo == null)
            {
                return null;
            }

            // The named method must return an IEnumerable<JToken>, otherwise this cast throws.
            var result = (IEnumerable<JToken>)mthInfo.Invoke(value, new object[] { });

            // Only the children of the first token are returned. An empty sequence makes First
            // throw.
            return result.First().Children();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(GetType().Name + " can only be used for one way conversion.");
        }
    }
}
