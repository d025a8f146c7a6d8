/*
 * Keeps a WPF GridView column at a width chosen by the FixedWidth property, so the user cannot
 * resize it by dragging or by setting Width. Width is coerced to FixedWidth, and a FixedWidth
 * change forces that coercion to run again.
 */
using System.Windows;
using System.Windows.Controls;

namespace Uranium.Net.Azure
{
    public class FixedWidthColumn : GridViewColumn
    {
        public static readonly DependencyProperty FixedWidthProperty;

        static FixedWidthColumn()
        {
            // The NaN default passes through coercion as Width NaN, which GridViewColumn treats as
            // auto-size.
            FixedWidthProperty = DependencyProperty.Register("FixedWidth", typeof(double),
                typeof(FixedWidthColumn), new FrameworkPropertyMetadata(double.NaN,
                    new PropertyChangedCallback(OnFixedWidthChanged)));

            // The coerce callback returns FixedWidth whatever Width value is requested.
            WidthProperty.OverrideMetadata(typeof(FixedWidthColumn),
                new FrameworkPropertyMetadata(null,
                    new CoerceValueCallback(CoerceWidthValue)));
        }

        private static object CoerceWidthValue(DependencyObject d, object e)
        {
            var fixedWidth = d as FixedWidthColumn;
            return fixedWidth != null ? fixedWidth.FixedWidth : 0.0d;
        }

        public double FixedWidth
        {
            get { return (double)GetValue(FixedWidthProperty); }
            set { SetValue(FixedWidthProperty, value); }
        }

        private static void OnFixedWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fixedWidth = d as FixedWidthColumn;
            if (fixedWidth != null)
            {
                // Width's own value hasn't changed, so without this explicit call the old coerced
                // width would remain.
                fixedWidth.CoerceValue(WidthProperty);
            }
        }
    }
}
