using System.Collections.Generic;
using System.Linq;

namespace GarraLia.Utils.Extensions.Core
{
    public static class ObjectExtensions
    {
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static bool NotIn<T>(this T value, params T[] values)
        {
            return !values.Contains(value);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}

namespace GarraLia.Utils.Extensions.Collections
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }
    }
}

namespace GarraLia.Utils.Extensions.ComponentModel
{
    using System;
    using System.ComponentModel;

    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Calls handler on each change of the property; disposing the result stops it.
        /// </summary>
        public static IDisposable WatchProperty(this INotifyPropertyChanged source, string propertyName, PropertyChangedEventHandler handler)
        {
            PropertyChangedEventHandler filter = (sender, e) =>
            {
                if (e.PropertyName == propertyName)
                {
                    handler(sender, e);
                }
            };
            source.PropertyChanged += filter;
            return new Unsubscriber(() => source.PropertyChanged -= filter);
        }

        private sealed class Unsubscriber : IDisposable
        {
            private Action _unsubscribe;

            public Unsubscriber(Action unsubscribe)
            {
                _unsubscribe = unsubscribe;
            }

            public void Dispose()
            {
                _unsubscribe?.Invoke();
                _unsubscribe = null;
            }
        }
    }
}
