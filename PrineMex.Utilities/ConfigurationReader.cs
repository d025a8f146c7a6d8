using System.Configuration;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Reads tuning settings from the service's app.config (appSettings); a missing or unreadable
    /// value gives the default.
    /// </summary>
    public static class ConfigurationReader
    {
        /// <summary>
        /// A value below minimumValue (when given) is raised to it.
        /// </summary>
        public static int GetIntSetting(string key, int defaultValue, int? minimumValue = null)
        {
            var value = int.TryParse(ConfigurationManager.AppSettings[key], out var parsed) ? parsed : defaultValue;
            return minimumValue.HasValue ? Math.Max(value, minimumValue.Value) : value;
        }

        public static string GetStringSetting(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }
    }
}
