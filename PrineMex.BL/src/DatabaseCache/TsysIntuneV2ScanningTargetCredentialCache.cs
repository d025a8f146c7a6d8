/*
 * Loads int-to-int Intune V2 scanning target and credential relations by running
 * sys_IntuneV2ScanningTargetCredentials_Get into a RelationsCache.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysIntuneV2ScanningTargetCredentialCache
    : RelationsCache<int, int>
  {
    protected override DataTable LoadData(IDbConnection conn) {
      return DB.Instance.ExecuteDataset(conn, "sys_IntuneV2ScanningTargetCredentials_Get");
    }
  }
}
