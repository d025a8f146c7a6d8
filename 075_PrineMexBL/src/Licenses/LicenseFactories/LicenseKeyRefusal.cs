using System.Data;
using PrineMex.Logging;
using PrineMex.Utilities.License.LicenseFactories;

namespace PrineMex.BL.Licenses.LicenseFactories
{
    /// <summary>
    /// ILicenseManager while LicenseManager is left out (the RalvorixLicense it validates a key with stands nowhere).
    /// The licence check stays in force: an empty key or the stored one changes nothing, as in LicenseManager, and any
    /// other key takes LicenseManager's invalid-key path: it is not stored.
    /// </summary>
    public class LicenseKeyRefusal : ILicenseManager
    {
        private readonly IEncodedLicenseInformationSource _encodedLicenseInformation;

        public LicenseKeyRefusal(IEncodedLicenseInformationSource encodedLicenseInformation)
        {
            _encodedLicenseInformation = encodedLicenseInformation;
        }

        public string UpdateRalvorixLicense(string licensekey, IDbConnection connection, LogSection logSection = LogSection.LEC)
        {
            if (string.IsNullOrEmpty(licensekey))
            {
                Logger.LogSection(logSection, LogLevel.Info, "Not updating empty licensekey in Service Scan/Manage Inventory");
                return string.Empty;
            }
            if (string.Equals(_encodedLicenseInformation.GetInformation(connection)?.EncryptedKey, licensekey))
            {
                Logger.LogSection(logSection, LogLevel.Info, "Skipping license update, license is current");
                return string.Empty;
            }
            var message = "License key is not valid, license was not updated.";
            Logger.LogSection(logSection, LogLevel.Info, message);
            return message;
        }
    }
}
