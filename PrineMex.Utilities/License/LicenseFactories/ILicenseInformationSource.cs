namespace PrineMex.Utilities.License.LicenseFactories
{
    public interface ILicenseInformationSource
    {
        /// <summary>
        /// Two generations implement this, as the encoded source below: the older sources read without a
        /// connection (DummyLicenseInformationSource), the current decoder through the caller's; each form
        /// falls back on the other.
        /// </summary>
        LicenseInformation GetLicenseInformation(LicenseStatus? trialStatus = null) => GetLicenseInformation((System.Data.IDbConnection)null, trialStatus);

        LicenseInformation GetLicenseInformation(System.Data.IDbConnection connection, LicenseStatus? trialStatus = null) => GetLicenseInformation(trialStatus);

        /// <summary>The information of a key given (the cloud's licence message), before it is stored.</summary>
        LicenseInformation GetLicenseInformation(string licensekey);
    }

    /// <summary>
    /// Two generations implement this: the older sources read without a connection
    /// (DummyEncodedLicenseInformationSource, TssyConfigLicenseInformationSource), the current one through
    /// the caller's (TsysConfigLicenseInformationSource); each form falls back on the other, so callers may
    /// use either and a source implements one.
    /// </summary>
    public interface IEncodedLicenseInformationSource
    {
        EncodedLicenseInformation GetInformation() => GetInformation(null);

        EncodedLicenseInformation GetInformation(System.Data.IDbConnection connection) => GetInformation();

        /// <summary>Stores the key given as the encoded licence the source reads.</summary>
        void UpdateLicense(string licensekey, System.Data.IDbConnection connection);
    }
}
