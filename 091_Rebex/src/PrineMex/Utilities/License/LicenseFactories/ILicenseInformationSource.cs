namespace PrineMex.Utilities.License.LicenseFactories
{
    public interface ILicenseInformationSource
    {
        LicenseInformation GetLicenseInformation(LicenseStatus? trialStatus = null);
    }

    public interface IEncodedLicenseInformationSource
    {
        EncodedLicenseInformation GetInformation();
    }
}
