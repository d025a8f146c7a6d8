/*
 * Returns the licensed asset count from a single scalar query, passing the raw result through
 * FixDbNullInt so a database null becomes an int.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Counters;

namespace PrineMex.BL.Licenses.Counters;

public class LicensedAssetCounter : ICounter
{
    private readonly object countLock = new();

    public int Count(IDbConnection connection)
    {
        int licensedAssetCount = 0;

        // The lock belongs to this instance, so it serializes calls on this counter object only;
        // the builder creates separate counters that do not share it.
        lock (countLock)
        {
            licensedAssetCount =
                Utils.FixDbNullInt(DB.Instance.ExecuteScalar(connection, LicensedAssetCount.Count));
        }

        return licensedAssetCount;
    }
}
