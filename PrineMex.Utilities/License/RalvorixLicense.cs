using System;
using System.Data;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Filters;
using PrineMex.Utilities.License.LicenseFactories;

namespace PrineMex.Utilities.License
{
  /// <summary>
  /// The licence a decoded key gives (the factories build it; LicenseCache and the jobs read it). Only a decoded, authorised, validated key that is not blacklisted and has not expired is valid;
  /// without a key (no information, or the unlicensed fallback) the status is InvalidKey and nothing is granted.
  /// </summary>
  public class RalvorixLicense : ILicense
  {
    /// <summary>The order reference of a viewer licence, which this service can't run under.</summary>
    public const string ViewerOrderReference = "VIEWER-NOT-USABLE-FOR-THIS-SERVICE";

    private readonly LicenseInformation _information;
    private readonly ICounter _licensedAssetCounter;

    public RalvorixLicense(LicenseInformation information, IFilter<string> blacklistChecker, ICounter licensedAssetCounter, ICounter scanServerCounter, IDateSource currentDateSource)
    {
      _information = information;
      _licensedAssetCounter = licensedAssetCounter;
      Status = GetStatus(information, blacklistChecker, currentDateSource);
    }

    /// <summary>
    /// The service's form. An upgrade install, the creation date and the whitelist grant nothing.
    /// </summary>
    public RalvorixLicense(LicenseInformation information, IFilter<string> blacklistChecker, ICounter licensedAssetCounter, IDateSource currentDateSource, bool isUpgrade, DateTime dateCreated, string whitelist)
      : this(information, blacklistChecker, licensedAssetCounter, null, currentDateSource)
    {
    }

    public LicenseStatus Status { get; }

    public LicenseType Type => _information?.Type ?? LicenseType.Unlicensed;

    public string OrderReference => _information?.OrderReference;

    public DateTime LicenseEndDate => _information?.Date ?? DateTime.MinValue;

    public int AllowedAssets => _information?.AllowedAssets ?? 0;

    private static LicenseStatus GetStatus(LicenseInformation information, IFilter<string> blacklistChecker, IDateSource currentDateSource)
    {
      if (information == null || information.Type == LicenseType.Unlicensed)
        return LicenseStatus.InvalidKey;
      if (blacklistChecker != null && blacklistChecker.IsMatch(information.OrderReference))
        return LicenseStatus.Banned;
      if (!information.Authorised || !information.Validated)
        return LicenseStatus.Unauthorised;
      if (currentDateSource == null || currentDateSource.GetDate() > information.Date)
        return LicenseStatus.ExpiredKey;
      return LicenseStatus.ValidKey;
    }

    public bool HasAccessToFeatures() => Status == LicenseStatus.ValidKey;

    public bool IsDeploymentAllowed() => HasAccessToFeatures();

    public bool IsHyperVScanningAllowed() => HasAccessToFeatures();

    public bool IsAllowedToRunRalvorix() => OrderReference != ViewerOrderReference;

    /// <summary>Without a valid licence every asset is over the limit; a negative count limits nothing.</summary>
    public bool IsOverAssetLimit(IDbConnection connection) =>
      !HasAccessToFeatures() || (AllowedAssets >= 0 && _licensedAssetCounter.Count(connection) > AllowedAssets);

    public override string ToString() => $"{Type} licence {OrderReference}: {Status}, ends {LicenseEndDate:yyyy-MM-dd}";
  }
}
