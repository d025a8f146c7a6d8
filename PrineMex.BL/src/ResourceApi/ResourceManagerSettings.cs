/*
 * Exposes the composite monitor file path, which the static constructor obtains from
 * ApiResourceMonitor.ApiResourceSettingsMonitor.
 */
using System.Security.Principal;
using PrineMex.Utilities.ResourceApi;

namespace PrineMex.BL.ResourceApi
{
    public static partial class ResourceManagerSettings
    {
        public static string? MonitorFilePath { get; private set; }

        /// <summary>
        /// Runs once, before the class is first used, so MonitorFilePath is filled by the time any
        /// caller reads it.
        /// </summary>
        static ResourceManagerSettings()
        {
            Initialize();
        }


        private static void Initialize(string monitorFilePath)
        {
            MonitorFilePath = monitorFilePath;
        }

        private static void Initialize()
        {
            ApiResourceMonitor.ApiResourceSettingsMonitor(out _, out var compositeMonitorFilePath);
            Initialize(compositeMonitorFilePath);
        }
    }
}
