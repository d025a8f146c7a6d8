/*
 * Trial start lookups: one returns a fixed date, the other asks several lookups over the same
 * connection and keeps the earliest date they report.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.Utilities.License.TrialStart
{
  public class DummyTrialStart : ITrialStartLookup
  {
    private readonly DateTime? _result;

    public DummyTrialStart(DateTime? result)
    {
      _result = result;
    }

    public DateTime? GetTrialStart()
    {
      return _result;
    }
  }

  public class EarliestTrialStartLookup : ITrialStartLookup
  {
    private readonly IEnumerable<ITrialStartLookup> _trialStarts;

    public EarliestTrialStartLookup(params ITrialStartLookup[] trialStarts)
    {
      _trialStarts = trialStarts;
    }

    public DateTime? GetTrialStart() => GetTrialStart(null);

    public DateTime? GetTrialStart(System.Data.IDbConnection connection)
    {
      DateTime? result = null;

      foreach (var lookup in _trialStarts)
      {
        var date = lookup.GetTrialStart(connection);
        // Lookups without a date are skipped, so the result is null only when none has one or the
        // list is empty; dates compare by ticks alone.
        if (date == null) continue;

          if (result == null || date.Value.Ticks < result.Value.Ticks)
            result = date;
      }

      return result;
    }
  }
}
