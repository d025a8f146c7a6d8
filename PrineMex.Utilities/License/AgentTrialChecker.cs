/*
 * Works out a trial's end as its looked-up start plus a fixed number of days. One method returns
 * that end only while the current date falls inside the window; the other returns it regardless of
 * the current date.
 */
using System;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.License.TrialStart;

namespace PrineMex.Utilities.License
{
  public class AgentTrialChecker
  {
    private readonly ITrialStartLookup _trialStart;
    private readonly IDateSource _currentDateSource;
    private readonly int _trialLengthDays;

    public AgentTrialChecker(ITrialStartLookup trialStart, IDateSource currentDateSource, int trialLengthDays)
    {
      _trialStart = trialStart;
      _currentDateSource = currentDateSource;
      _trialLengthDays = trialLengthDays;
    }

    public DateTime? CheckIfAgentTrialVersion(System.Data.IDbConnection connection = null)
    {
      var trialStart = _trialStart.GetTrialStart(connection);
      if (!trialStart.HasValue) return null;

      var end = trialStart.Value.AddDays(_trialLengthDays);
      var currentDate = _currentDateSource.GetDate();
      // Both ends count as inside, so a current date equal to the end still returns it; a clock
      // earlier than the start returns null.
      if (currentDate > end || currentDate < trialStart) return null;
      return end;
    }

    public DateTime? GetAgentTrialEndDate(System.Data.IDbConnection connection = null)
    {
        var result = _trialStart.GetTrialStart(connection);

        result = result?.AddDays(_trialLengthDays);
        return result;
    }
  }
}
