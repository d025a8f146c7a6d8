/*
 * Supplies the trial start date as the first ticket date read through the SQL repository, mapping
 * a database null to a null DateTime.
 */
using System;
using System.Data;
using PrineMex.Logging;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.License.TrialStart;

namespace PrineMex.BL.Licenses.LicenseFactories.TrialStart;

public class FirstTicketTrialStartLookup(ISqlRepository sqlRepository) : ITrialStartLookup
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
            object firstDate;
            lock (_lock)
            {
                firstDate = _sqlRepository.GetFirstTicketDate(DB.Instance, connection);
            }

            return Utils.FixDbNullNullableDateTime(firstDate);
        }
        catch (Exception ex)
        {
            Logger.DBG(ex, "FirstTicketTrialStartLookup.GetTrialStart()");
            return default;
        }
    }
}
