using System.Data;

namespace PrineMex.Utilities.License
{
    /// <summary>
    /// The licence currently in force, refreshed from the database.
    /// </summary>
    public interface ILicenseCache
    {
        ILicense License { get; }
        bool HasLicense { get; }
        bool IsTrialLicense { get; }
        LicenseType LicenseType { get; }
        LicenseStatus LicenseStatus { get; }
        string LicenseKey { get; }
        void RefreshLicense(DateTime? lastUpdate, IDbConnection conn, int installStatus, string whitelist);

        /// <summary>
        /// Hands the licence to the action while no refresh can swap it; without a licence the action
        /// is not run.
        /// </summary>
        void SafeAccess(Action<ILicense> access)
        {
            lock (this)
            {
                var license = License;
                if (license != null)
                {
                    access(license);
                }
            }
        }
    }
}
