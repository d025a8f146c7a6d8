using System;
using System.Data;
using PrineMex.Utilities.Counters;

namespace PrineMex.Utilities.License
{
  /// <summary>
  /// The trial the TrialLicenseFactory builds (LicenseCache reads it): valid only inside the trial window its factory
  /// found; a trial grants no assets beyond its window.
  /// </summary>
  public class TrialLicense : ILicense
  {
    private readonly ICounter _licensedAssetCounter;

    public TrialLicense(LicenseStatus status, DateTime licenseEndDate, ICounter licensedAssetCounter, ICounter scanServerCounter)
    {
      Status = status;
      LicenseEndDate = licenseEndDate;
      _licensedAssetCounter = licensedAssetCounter;
    }

    public LicenseStatus Status { get; }

    public LicenseType Type => LicenseType.Trial;

    public DateTime LicenseEndDate { get; }

    public bool HasAccessToFeatures() => Status == LicenseStatus.ValidKey;

    public bool IsDeploymentAllowed() => HasAccessToFeatures();

    public bool IsHyperVScanningAllowed() => HasAccessToFeatures();

    public bool IsAllowedToRunRalvorix() => true;

    public bool IsOverAssetLimit(IDbConnection connection) => !HasAccessToFeatures();

    public override string ToString() => $"Trial licence: {Status}, ends {LicenseEndDate:yyyy-MM-dd}";
  }
}
