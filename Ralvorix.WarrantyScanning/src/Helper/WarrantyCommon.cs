/*
 * Records a failed warranty fetch for one asset by clearing its imported warranty rows, then
 * stamping the error message and the fetch time on its custom record.
 */
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using System;
using System.Data;

namespace Ralvorix.WarrantyScanning.Helper
{
    public static class WarrantyCommon
    {
        public static void SaveError(IScanningAsset scanningAsset, string message, IDB db, IDateTimeService dateTimeService)
        {
            try
            {
                db.ExecuteNonQuery("DELETE FROM WarrantyImport WHERE AssetId = @AssetId;",
                    db.NewDBParameter("AssetId", scanningAsset.AssetID));

                // The fetch time comes from GetDatabaseDateTime, and the message travels as a
                // parameter rather than inside the SQL text.
                db.ExecuteNonQuery("UPDATE tblAssetCustom SET WarrantyLastFetched=@WarrantyLastFetched, WarrantyLastFetchError=@WarrantyLastFetchError WHERE AssetId=@AssetId", new IDbDataParameter[]
                {
                    db.NewDBParameter("WarrantyLastFetched", dateTimeService.GetDatabaseDateTime()),
                    db.NewDBParameter("WarrantyLastFetchError", message),
                    db.NewDBParameter("AssetId", scanningAsset.AssetIdNumeric)
                });
            }
            catch (Exception)
            {
                // Any exception from either statement ends here; only a log entry is written, so
                // callers are never told the save failed.
                Logger.LogSection(LogSection.WarrantyScanning, LogLevel.Error, $"WarrantyScanning done running", LoggingType.Database);
            }
        }
    }
}
