/*
 * Loads the log scan schedules for this server only, passing the scan config's ThisServer as the
 * servername parameter. Each returned row is mapped to a TsysLogScheduleCachedRow.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysLogScheduleCache : SimpleDataCache<int, TsysLogScheduleCachedRow>
  {
    private readonly IScanConfig scanConfig;

    public TsysLogScheduleCache(IScanConfig scanConfig) {
      this.scanConfig = scanConfig;
    }

    protected override DataTable LoadData(IDbConnection conn) {
      return DB.Instance.ExecuteDataset(
               conn,
               "sys_LogScheduleConfig_Get",
               DB.Instance.NewDBParameter("servername", this.scanConfig.ThisServer)
             );
    }

    /// <summary>
    /// ScanType and everyNvalue are read as decimal and narrowed with Convert.ToInt32. That call
    /// rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4, and it throws OverflowException
    /// outside the int range.
    /// </summary>
    protected override TsysLogScheduleCachedRow CreateData(DataRow data) {
      return new TsysLogScheduleCachedRow(
               Utils.FixDbNullInt(data["id"]),
               Convert.ToInt32(Utils.FixDbNull<decimal>(data["ScanType"])),
               Utils.FixDbNull<string>(data["ScanTarget"]),
               Utils.FixDbNull<string>(data["NetbiosDomain"]),
               Convert.ToInt32(Utils.FixDbNull<decimal>(data["everyNvalue"])),
               Utils.FixDbNull<string>(data["everyN"]),
               Utils.FixDbNullNullableDateTime(data["LastScanned"]),
               Utils.FixDbNull<bool>(data["ScanNow"])
             );
    }
  }
}
