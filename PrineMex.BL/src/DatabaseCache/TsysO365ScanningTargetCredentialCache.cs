/*
 * Holds scanning target to credential ID pairs, read from the ScanningTargetID and CredentialID
 * columns of tsysScanningTargets_O365_Credentials into an int-to-int RelationsCache.
 */
using System.Data;
using System;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysO365ScanningTargetCredentialCache : RelationsCache<int, int>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ScanningTargetID, CredentialID FROM tsysScanningTargets_O365_Credentials", Array.Empty<IDbDataParameter>());
        }
    }
}
