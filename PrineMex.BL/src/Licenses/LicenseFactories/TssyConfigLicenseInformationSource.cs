/*
 * Reads and writes the encoded license held in the config table's license_blob column through the
 * shared DB.Instance. One per-instance lock keeps a read and a write on the same object from
 * overlapping.
 */
using PrineMex.Utilities;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Licenses.LicenseFactories
{
    public class TssyConfigLicenseInformationSource : IEncodedLicenseInformationSource
    {
        private readonly object _lock = new object();

        public EncodedLicenseInformation GetInformation()
        {
            string value;
            lock (this._lock)
            {
                value = Utils.FixDbNull<string>(DB.Instance.ExecuteScalar("SELECT license_blob FROM config"));
            }
            return new EncodedLicenseInformation(value);
        }

        /// <summary>Writes the key where GetInformation reads it.</summary>
        public void UpdateLicense(string licensekey, System.Data.IDbConnection connection)
        {
            lock (this._lock)
            {
                // With no WHERE clause, every row of config receives the key; the value is passed
                // as a parameter rather than spliced into the SQL.
                DB.Instance.ExecuteNonQuery(connection, "UPDATE config SET license_blob = @licensekey", DB.Instance.NewDBParameter("@licensekey", licensekey));
            }
        }

    }
}
