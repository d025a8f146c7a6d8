/*
 * Reads the deduplication settings with sys_IomtDeduplicationConfig_Retrieve. Each row is mapped
 * to an IomtDeduplicationCachedRow carrying an id, an Enabled flag and one boolean for each field
 * that can take part in matching. Config exposes a single row as the effective configuration.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysIomtDeduplicationCache
      : SimpleDataCache<int, IomtDeduplicationCachedRow>
    {
        /// <summary>
        /// FirstOrDefault returns null when no row was loaded. When several rows load, only the
        /// first one GetData yields is used.
        /// </summary>
        public IomtDeduplicationCachedRow Config { get { return GetData().FirstOrDefault(); } }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "sys_IomtDeduplicationConfig_Retrieve");
        }

        protected override IomtDeduplicationCachedRow CreateData(DataRow data)
        {
            return new IomtDeduplicationCachedRow(
              Utils.FixDbNullInt(data["id"]),
              Utils.FixDbNull<bool>(data["Enabled"]),
              Utils.FixDbNull<bool>(data["FromHWClient"]),
              Utils.FixDbNull<bool>(data["IPAddress"]),
              Utils.FixDbNull<bool>(data["Manufacturer"]),
              Utils.FixDbNull<bool>(data["ModelName"]),
              Utils.FixDbNull<bool>(data["FirmwareVersion"]),
              Utils.FixDbNull<bool>(data["SharedField1"]),
              Utils.FixDbNull<bool>(data["SharedField2"]),
              Utils.FixDbNull<bool>(data["SharedField3"])
                );
        }
    }
}
