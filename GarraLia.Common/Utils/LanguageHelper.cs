using System.Globalization;
using System.Threading;
using GarraLia.Localization;

namespace GarraLia.Common.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// The user interface text of the key.
        /// </summary>
        public static string GetString(this string key)
        {
            return LocalizedStrings.Instance[key];
        }
    }

    public static class LanguageHelper
    {
        /// <summary>
        /// Sets the culture of the user interface thread (null or empty keeps the system's); with
        /// forNewThreads, of the threads started later too.
        /// </summary>
        public static void SetLanguage(string language, bool forNewThreads)
        {
            if (string.IsNullOrEmpty(language))
            {
                return;
            }
            CultureInfo culture = CultureInfo.GetCultureInfo(language);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            if (forNewThreads)
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
            }
        }
    }
}
