/*
 * Reads and writes the stored encoded license key with SQLFactory statements on the shared DB
 * instance. Both operations take one lock, so a read and a write through the same instance never
 * overlap.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.DL;

namespace PrineMex.BL.Licenses.LicenseFactories
{
    public class TsysConfigLicenseInformationSource : IEncodedLicenseInformationSource
    {
        private readonly object _lock = new object();

        public TsysConfigLicenseInformationSource()
        {
        }

        public EncodedLicenseInformation GetInformation(IDbConnection connection)
        {
            string fetchedKey;
            lock (_lock)
            {
                fetchedKey = DB.Instance.ExecuteScalar(connection, SQLFactory.Ralvorix_License_GET()).FixDbNull<string>();
            }

            // An empty or database-null key yields null rather than an object, which
            // LicenseManager treats as no stored key.
            if (string.IsNullOrEmpty(fetchedKey))
                return null;
            return new EncodedLicenseInformation(fetchedKey);
        }

        public void UpdateLicense(string licensekey, IDbConnection connection)
        {
            // Empty keys are silently ignored, so nothing is written.
            if (string.IsNullOrEmpty(licensekey))
                return;

            lock (_lock)
            {
                DB.Instance.ExecuteNonQuery(connection, SQLFactory.Tsysconfig_Ralvorixlicense_UPDATE(),
                    DB.Instance.NewDBParameter(SQLFactory.pLicenseKeyName, licensekey));
            }
        }
    }
}
