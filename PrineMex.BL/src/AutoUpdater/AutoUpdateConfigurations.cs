using PrineMex.Utilities;

namespace PrineMex.BL.AutoUpdater;

// The two configuration sections AutoUpdateSettings reads: the service's appSettings AutoUpdateMaxAttempts and
// AutoUpdaterEnvironment.

/// <summary>How many failed tries of one update version are made before it needs a manual installation.</summary>
public class AutoUpdateMaxAttemptsConfiguration
{
    public static AutoUpdateMaxAttemptsConfiguration Instance { get; } = new();

    public int MaxAttempts { get; } = SettingsHelper.AppSettings.GetSetting("AutoUpdateMaxAttempts", 0);
}

/// <summary>The update service's environment (a ConfigurationEnvironment name), or null for the default.</summary>
public class AutoupdaterEnvironmentConfiguration
{
    public static AutoupdaterEnvironmentConfiguration Instance { get; } = new();

    public string Environment { get; } = SettingsHelper.AppSettings.GetSetting<string>("AutoUpdaterEnvironment", null);
}
