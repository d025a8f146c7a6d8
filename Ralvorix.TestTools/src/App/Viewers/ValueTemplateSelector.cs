using System.Windows;
using System.Windows.Controls;
using Ralvorix.TestTools.App.Scanning;

namespace App.Viewers
{
    public class ValueTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// The templates are looked up once, when the class is first used, so these resources must
        /// already be loaded by then.
        /// </summary>
        private static readonly DataTemplate _normalValueTemplate = Application.Current.FindResource("normalValueTemplate") as DataTemplate;
        private static readonly DataTemplate _passwordValueTemplate = Application.Current.FindResource("passwordValueTemplate") as DataTemplate;
        private static readonly DataTemplate _comboBoxValueTemplate = Application.Current.FindResource("ComboBoxValueTemplate") as DataTemplate;

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The password check comes first, so an item that is both a password and an extra gets
            // the password template.
            if (container is FrameworkElement && item != null)
            {
                var parameter = item as SettingItem;
                if (parameter != null && parameter.IsPassword())
                    return _passwordValueTemplate;
            }
            if (container is FrameworkElement && item != null)
            {
                var parameter = item as SettingItem;
                if (parameter != null && parameter.IsExtra())
                    return _comboBoxValueTemplate;
            }

            // Null items and anything that is not a SettingItem fall back to the normal template.
            return _normalValueTemplate;
        }
    }
}
