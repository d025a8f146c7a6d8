using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PhoneHome;

namespace PrineMex.IBL.AutoUpdater
{
    public interface IAutoUpdateApiManager
    {
        string CheckForUpdateUrl { get; }
        string IsAliveUrl { get; }
        string PhoneHomeUrl { get; }
        string CreateTokenUrl { get; }
        IsUpdateAvailableResponse IsUpdateAvailable(RalvorixComponent component, string componentVersion, int schemaVersion, InstallationMode installationMode, AutoUpdateType fetcherServerAutoUpdateType, LicenseToken licenseToken);
        PhoneHomeResponse PhoneHome(AutoUpdatePhoneHome history);
        byte[] DownloadUpdate(string url);
    }
}
