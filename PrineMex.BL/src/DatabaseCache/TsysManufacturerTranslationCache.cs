/*
 * Loads manufacturer name translation rules with sys_ManufacturerTranslation_Get, each rule being
 * an id, a regex and a name. IsValid rejects and logs any row whose regex fails
 * Utils.IsRegexPatternValid.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysManufacturerTranslationCache
    : SimpleDataCache<int, TsysManufacturerTranslationCachedRow>
  {
    protected override DataTable LoadData(IDbConnection conn) {
      return DB.Instance.ExecuteDataset(conn, "sys_ManufacturerTranslation_Get");
    }

    /// <summary>
    /// The columns are read by position, id then regex then name, so this mapping depends on the
    /// column order the query returns.
    /// </summary>
    protected override TsysManufacturerTranslationCachedRow CreateData(DataRow data) {
      return new TsysManufacturerTranslationCachedRow(
               Utils.FixDbNullInt(data[0]),
               Utils.FixDbNull<string>(data[1]),
               Utils.FixDbNull<string>(data[2])
             );
    }

    /// <summary>
    /// A false result is logged at BasicDebuggingInfo with the bad pattern text. That row's
    /// CompiledRegex is null.
    /// </summary>
    protected override bool IsValid(TsysManufacturerTranslationCachedRow data) {
      if(! Utils.IsRegexPatternValid(data.Regex)) {
        Logger.LogSection(
          LogSection.MemoryCore,
          LogLevel.BasicDebuggingInfo,
          "Table sys_ManufacturerTranslation: invalid regex: " + data.Regex + "; skipping this instance.",
          LoggingType.Database
        );
        return false;
      }

      return true;
    }
  }
}
