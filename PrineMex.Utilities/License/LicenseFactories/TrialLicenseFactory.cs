/*
 * Builds a trial license from the looked-up trial start, the current date and a fixed trial
 * length, marking it valid or expired. The asset and scan server counters are only handed on to
 * the license.
 */
using System;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.License.TrialStart;

namespace PrineMex.Utilities.License.LicenseFactories
{
  public class TrialLicenseFactory
  {
    private readonly ITrialStartLookup _trialStart;
    private readonly IDateSource _currentDateSource;
    private readonly int _trialLengthDays;
    private readonly ICounter _licensedAssetCounter;
    private readonly ICounter _scanServerCounter;

    public TrialLicenseFactory(ITrialStartLookup trialStart, IDateSource currentDateSource, int trialLengthDays, ICounter licensedAssetCounter, ICounter scanServerCounter)
    {
      _trialStart = trialStart;
      _currentDateSource = currentDateSource;
      _trialLengthDays = trialLengthDays;
      _licensedAssetCounter = licensedAssetCounter;
      _scanServerCounter = scanServerCounter;
    }

    /// <summary>The service's form: a trial names no scan server count.</summary>
    public TrialLicenseFactory(ITrialStartLookup trialStart, IDateSource currentDateSource, int trialLengthDays, ICounter licensedAssetCounter)
      : this(trialStart, currentDateSource, trialLengthDays, licensedAssetCounter, null)
    {
    }

    public TrialLicense Build(System.Data.IDbConnection connection = null)
    {
      var trialStart = _trialStart.GetTrialStart(connection);
      // No recorded start yields an expired trial with DateTime(0) as its end date rather than
      // null.
      if (!trialStart.HasValue)
        return new TrialLicense(LicenseStatus.ExpiredKey, new DateTime(0), _licensedAssetCounter, _scanServerCounter);

      var end = trialStart.Value.AddDays(_trialLengthDays);
      var currentDate = _currentDateSource.GetDate();

      // The window is inclusive at both ends: with 14 days starting at day 0, day 14 is still
      // valid and day 15 is expired. A clock set before the start also counts as expired.
      if (currentDate > end || currentDate < trialStart)
        return new TrialLicense(LicenseStatus.ExpiredKey, end, _licensedAssetCounter, _scanServerCounter);

      return new TrialLicense(LicenseStatus.ValidKey, end, _licensedAssetCounter, _scanServerCounter);
    }
  }
}
