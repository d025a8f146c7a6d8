/*
 * Loads the distinct name, SID and password of active tsysClients entries with ClMode 0, ordered
 * by name, into a CaseInsensitiveRelationsCache of int.
 */
using System.Data;
using System;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysUniqueWindowsCredentialsCache : CaseInsensitiveRelationsCache<int>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT DISTINCT ClName AS ClName, ClSID, ClPassword FROM tsysClients WHERE ClMode = 0 AND ClActive = 1 ORDER BY ClName", Array.Empty<IDbDataParameter>());
        }
    }
}
