/*
 * Loads mail groups with sys_MailGroups_Get into a CaseInsensitiveSimpleDataCache keyed by group
 * name, building each row through the DataRow constructor.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysMailGroupsCache
    : CaseInsensitiveSimpleDataCache<TsysMailGroupsCachedRow>
  {
    protected override DataTable LoadData(IDbConnection conn) {
      return DB.Instance.ExecuteDataset(conn, "sys_MailGroups_Get");
    }

    protected override TsysMailGroupsCachedRow CreateData(DataRow data) {
      return new TsysMailGroupsCachedRow(data);
    }
  }
}
