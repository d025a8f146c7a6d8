using System.ComponentModel;
using System.Configuration;
using System.Globalization;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Typed reads of the service's app.config appSettings (e.g. for LecSettings).
    /// A missing or unreadable value gives the default.
    /// </summary>
    public class SettingsHelper
    {
        public static SettingsHelper AppSettings { get; } = new SettingsHelper();

        public T GetSetting<T>(string name, T defaultValue)
        {
            var value = ConfigurationManager.AppSettings[name];
            if (string.IsNullOrWhiteSpace(value))
            {
                return defaultValue;
            }
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value.Trim());
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
