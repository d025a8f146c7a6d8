/*
 * Runs a raw SQL query through an EF Core context and returns the integer IDs it yields, passing
 * the one-hour minimum age to the query as a seconds parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using PrineMex.DL.Mappings;

namespace PrineMex.DL.Repositories.Vmware;

/// <summary>
/// Sweep of orphaned VMware guests.
/// </summary>
internal static class OrphanedVmwareGuestSweep
{
    internal static readonly TimeSpan MinimumAge = TimeSpan.FromHours(1);

    private static List<int> QueryOrphanedGuestIds(DbContext context)
    {
        // One hour becomes 3600 here; the cast drops any fractional seconds.
        var minimumAgeSeconds = (int)MinimumAge.TotalSeconds;
        return context.Database.SqlQueryRaw<int>(p.apl(-2003325815), new SqlParameter(p.apl(-2003326068), minimumAgeSeconds)).ToList();
    }
}
