using System;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Filters;

namespace PrineMex.Utilities.License.LicenseFactories
{
  public class RalvorixLicenseFactory
  {
    private readonly ILicenseInformationSource _licenseSource;
    private readonly IFilter<string> _blacklistChecker;
    private readonly ICounter _licensedAssetCounter;
    private readonly ICounter _scanServerCounter;
    private readonly IDateSource _currentDateSource;

    public RalvorixLicenseFactory(ILicenseInformationSource licenseSource, IFilter<string> blacklistChecker, ICounter licensedAssetCounter, ICounter scanServerCounter, IDateSource currentDateSource)
    {
      _licenseSource = licenseSource;
      _blacklistChecker = blacklistChecker;
      _licensedAssetCounter = licensedAssetCounter;
      _scanServerCounter = scanServerCounter;
      _currentDateSource = currentDateSource;
    }

    /// <summary>The service's form: a licence names no scan server count.</summary>
    public RalvorixLicenseFactory(ILicenseInformationSource licenseSource, IFilter<string> blacklistChecker, ICounter licensedAssetCounter, IDateSource currentDateSource)
      : this(licenseSource, blacklistChecker, licensedAssetCounter, null, currentDateSource)
    {
    }

    /// <summary>
    /// Any exception while reading licence information or constructing the licence is swallowed.
    /// The fallback is an authorised unlicensed licence that expires one year from local now, with
    /// order reference "No License", -2 assets and 1 server.
    /// </summary>
    public RalvorixLicense Build(LicenseStatus? trialStatus = LicenseStatus.ValidKey)
    {
      try
      {
        return new RalvorixLicense(_licenseSource.GetLicenseInformation(trialStatus), _blacklistChecker, _licensedAssetCounter, _scanServerCounter, _currentDateSource);
      }
      catch
      {
        return Unlicensed();
      }
    }

    /// <summary>
    /// The service's form: the key the source decodes over the caller's connection (trialStatus decides an
    /// auto-generated key). The same fallback as above when it can't be read.
    /// </summary>
    public RalvorixLicense Build(System.Data.IDbConnection connection, bool isUpgrade, DateTime dateCreated, string whitelist, LicenseStatus? trialStatus)
    {
      try
      {
        return new RalvorixLicense(_licenseSource.GetLicenseInformation(connection, trialStatus), _blacklistChecker, _licensedAssetCounter, _currentDateSource, isUpgrade, dateCreated, whitelist);
      }
      catch
      {
        return Unlicensed();
      }
    }

    // for backwards compatibility return an authorised unlicensed license (no key: RalvorixLicense grants it nothing)
    private RalvorixLicense Unlicensed() =>
      new RalvorixLicense(new LicenseInformation(DateTime.Now.AddYears(1), LicenseType.Unlicensed, "No License", -2, 1, true), _blacklistChecker, _licensedAssetCounter, _scanServerCounter, _currentDateSource);
  }
}
