/*
 * Supplies the trial start date as the first-seen value read through the SQL repository, mapping a
 * database null to a null DateTime.
 */
using System;
using System.Data;
using PrineMex.Logging;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.License.TrialStart;

namespace PrineMex.BL.Licenses.LicenseFactories.TrialStart;

public class FirstScanTrialStartLookup(ISqlRepository sqlRepository) : ITrialStartLookup
{
    private readonly ISqlRepository _sqlRepository = sqlRepository ?? throw new ArgumentNullException(nameof(sqlRepository));
    private readonly object _lock = new();


    /// <summary>
    /// The lock keeps repository calls on one instance from overlapping; any exception is logged at
    /// debug level and also returns null, indistinguishable from no data.
    /// </summary>
    public DateTime? GetTrialStart(IDbConnection connection)
    {
        try
        {
            object firstSeen;
            lock (_lock)
            {
                firstSeen = _sqlRepository.GetFirstSeen(DB.Instance, connection);
            }

            return Utils.FixDbNullNullableDateTime(firstSeen);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "FirstScanTrialStartLookup.GetTrialStart()");
            return default;
        }
    }
}
