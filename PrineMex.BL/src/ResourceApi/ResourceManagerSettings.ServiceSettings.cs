using PrineMex.Domain.Enums;
using PrineMex.Utilities;

namespace PrineMex.BL.ResourceApi
{
    /// <summary>
    /// The resource service's settings (ResourceApiManager and ResourceApiJob read them): the service is
    /// the vendor's, so its environment, addresses and the job's cycle are the appSettings ResourceManagerEnvironment
    /// (a ConfigurationEnvironment name, Production when unset), ResourceApiStagingUrl, ResourceApiProductionUrl
    /// (unset: the job finds no internet access and says so) and ResourceApiJobCycleInHours (24 when unset). The access
    /// tokens are hidden texts: placeholders, which the service refuses.
    /// </summary>
    public static partial class ResourceManagerSettings
    {
        public static double ResourceApiJobCycleInHours { get; } = SettingsHelper.AppSettings.GetSetting("ResourceApiJobCycleInHours", 24d);

        public static ConfigurationEnvironment ResourceManagerEnvironment { get; } =
            Enum.TryParse<ConfigurationEnvironment>(SettingsHelper.AppSettings.GetSetting<string>("ResourceManagerEnvironment", null), true, out var environment)
                ? environment
                : ConfigurationEnvironment.Production;

        public static string StagingUrl { get; } = SettingsHelper.AppSettings.GetSetting("ResourceApiStagingUrl", string.Empty);

        public static string ProductionUrl { get; } = SettingsHelper.AppSettings.GetSetting("ResourceApiProductionUrl", string.Empty);

        public const string ResourceApiAccessTokenStaging = "[ResourceManagerSettings.ResourceApiAccessTokenStaging]";

        public const string ResourceApiAccessTokenProduction = "[ResourceManagerSettings.ResourceApiAccessTokenProduction]";
    }
}
