/*
 * Fixed license source: both lookups return the instance given to the constructor, ignoring the
 * trial status and key passed in.
 */
namespace PrineMex.Utilities.License.LicenseFactories
{
  public class DummyLicenseInformationSource : ILicenseInformationSource
  {
    private readonly LicenseInformation _result;

    public DummyLicenseInformationSource(LicenseInformation result)
    {
      _result = result;
    }

    public LicenseInformation GetLicenseInformation(LicenseStatus? trialStatus = null)
    {
      return _result;
    }

    public LicenseInformation GetLicenseInformation(string licensekey)
    {
      return _result;
    }
  }
}
