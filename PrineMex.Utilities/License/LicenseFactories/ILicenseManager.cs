using System.Data;

namespace PrineMex.Utilities.License.LicenseFactories
{
    /// <summary>
    /// Stores the licence key the cloud hands the installation (for the cloud link's licence message handler and
    /// CloudSyncStatusManager; 075's LicenseManager implements it). Returns the
    /// message to show when the key was not taken, else an empty text.
    /// </summary>
    public interface ILicenseManager
    {
        string UpdateRalvorixLicense(string licensekey, IDbConnection connection, LogSection logSection = LogSection.LEC);
    }
}
