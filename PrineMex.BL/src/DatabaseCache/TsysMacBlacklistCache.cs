/*
 * Loads the hardware address blacklist patterns with sys_MacBlacklist_List and exposes each one
 * through ITsysMacBlacklistCachedRow. IsValid rejects and logs any row whose pattern fails
 * Utils.IsRegexPatternValid.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysMacBlacklistCache
    : SimpleDataCache<int, ITsysMacBlacklistCachedRow>
      , ITsysMacBlacklistCache
  {
    protected override DataTable LoadData(IDbConnection conn) {
      return DB.Instance.ExecuteDataset(conn, "sys_MacBlacklist_List");
    }

    protected override ITsysMacBlacklistCachedRow CreateData(DataRow data) {
      return new TsysMacBlacklistCachedRow(
               Utils.FixDbNullInt(data["id"]),
               Utils.FixDbNull<string>(data["Regex"])
             );
    }

    /// <summary>
    /// Returns false for a pattern that does not pass the check and logs the offending text at
    /// BasicDebuggingInfo, so one bad pattern is reported rather than thrown.
    /// </summary>
    protected override bool IsValid(ITsysMacBlacklistCachedRow data) {
      if(! Utils.IsRegexPatternValid(data.Regex)) {
        Logger.LogSection(
          LogSection.MemoryCore,
          LogLevel.BasicDebuggingInfo,
          "Table TsysMacBlacklist: invalid regex: " + data.Regex + "; skipping this instance.",
          LoggingType.Database
        );
        return false;
      }

      return true;
    }
  }
}
