/*
 * Caches the user scan schedules assigned to this server, read from tsysUserSchedule where
 * ThisServer matches the value from the injected IScanConfig. Each row passes itself to the
 * CachedSchedule base together with its LastScanned time and IsActive flag. It then stores its own
 * ID, NetBIOS domain, scan target and last scan time.
 */
#nullable enable
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysUserScheduleCache : SimpleDataCache<int, TsysUserScheduleCachedRow>
    {
        readonly IScanConfig scanConfig;
        public TsysUserScheduleCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }
        protected override DataTable LoadData(IDbConnection conn)
        {
            // The server value is passed as a parameter, so only rows for the configured server
            // are loaded. scanConfig must be non-null by the time the cache loads.
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysUserSchedule WHERE ThisServer = @ThisServer", new IDbDataParameter[] { DB.Instance.NewDBParameter("@ThisServer", scanConfig.ThisServer) });
        }
        protected override TsysUserScheduleCachedRow CreateData(DataRow data)
        {
            return new TsysUserScheduleCachedRow(data);
        }
    }
    public class TsysUserScheduleCachedRow : CachedSchedule, ICachedData<int>
    {
        public TsysUserScheduleCachedRow(DataRow row) : base(row, calculateDateTime: Utils.FixDbNullNullableDateTime(row["LastScanned"]), enabled: Utils.FixDbNull<bool>(row["IsActive"]))
        {
            Id = Utils.FixDbNullInt(row["ID"]);
            NetbiosDomain = Utils.FixDbNull<string>(row["NetbiosDomainName"]);
            ScanTarget = Utils.FixDbNull<string>(row["ScannedHost"]);
            // LastScanned is read again here, after the base has already received it as
            // calculateDateTime, so the row exposes it as its own property.
            LastScanned = Utils.FixDbNullNullableDateTime(row["LastScanned"]);
        }
        public int Id { get; private set; }
        public string NetbiosDomain { get; private set; }
        public string ScanTarget { get; private set; }
        public DateTime? LastScanned { get; private set; }
        protected override string EnabledColumnNamePrefix { get { return "IsActiveScheduled"; } }
        protected override string EnabledColumnNameSuffix { get { return string.Empty; } }
        protected override string ScheduleColumnNamePrefix { get { return "IsActiveScheduled"; } }
        protected override string ScheduleColumnNameSuffix { get { return "TimeUnitType"; } }
    }
}
