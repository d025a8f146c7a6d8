using System;
using LS.Enums.AssetChangeLog;

namespace LS.DAL
{
    /// <summary>Reads the asset change log the scanning service writes (dbo.AssetChangeLog, as the service maps it).</summary>
    public class AssetChangeLogRepository
    {
        public DateTime? GetLastLogDate(int assetId, AssetChangeSource source)
        {
            return Utils.FixDbNull<DateTime?>(DB.ExecuteScalar("SELECT MAX(ChangedAt) FROM dbo.AssetChangeLog WHERE AssetId = @assetid AND ChangedBy = @source",
                DB.NewDBParameter("@assetid", assetId), DB.NewDBParameter("@source", (int)source)));
        }
    }
}
