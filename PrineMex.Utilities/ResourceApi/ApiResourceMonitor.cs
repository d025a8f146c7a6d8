namespace PrineMex.Utilities.ResourceApi
{
    /// <summary>
    /// Where the resource service's settings and the extended-display (monitor) resource file lie: the service's
    /// appSettings ResourceApiSettingsFile and MonitorFilePath (null when unset), which ResourceManagerSettings reads.
    /// </summary>
    public static class ApiResourceMonitor
    {
        public static void ApiResourceSettingsMonitor(out string settingsFilePath, out string compositeMonitorFilePath)
        {
            settingsFilePath = SettingsHelper.AppSettings.GetSetting<string>("ResourceApiSettingsFile", null);
            compositeMonitorFilePath = SettingsHelper.AppSettings.GetSetting<string>("MonitorFilePath", null);
        }
    }
}
