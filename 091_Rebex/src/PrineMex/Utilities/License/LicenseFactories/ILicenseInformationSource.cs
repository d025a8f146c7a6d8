namespace PrineMex.Utilities.License.LicenseFactories
{
    public interface ILicenseInformationSource
    {
        LicenseInformation GetLicenseInformation(LicenseStatus? trialStatus = null);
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
    }
}
