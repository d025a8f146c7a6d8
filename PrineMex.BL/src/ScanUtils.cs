using System.Configuration;

namespace PrineMex.BL
{
    /// <summary>Settings of the Windows scans.</summary>
    public static class ScanUtils
    {
        /// <summary>
        /// How long one WMI query may take: the appSettings WmiQueryTimeout (seconds), three minutes when it is not set.
        /// </summary>
        public static TimeSpan GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes()
        {
            return int.TryParse(ConfigurationManager.AppSettings["WmiQueryTimeout"], out var seconds) && seconds > 0
                ? TimeSpan.FromSeconds(seconds)
                : TimeSpan.FromMinutes(3);
        }
    }
}
