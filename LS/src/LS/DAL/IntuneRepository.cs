using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Intune;

namespace LS.DAL
{
    public class IntuneRepository
    {
        /// <summary>
        /// Get the Intune device for an asset
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns></returns>
        public IntuneDevice GetIntuneDeviceForAssetId(int assetId)
        {
            // The LEFT JOIN keeps devices with no matching Android OS version, and OsName is then
            // null. A matching version row listed more than once would duplicate the device, and
            // only the first row is used.
            var result = DB.ExecuteDataset(@"SELECT tblIntuneDevice.*, tsysAndroidOs.Name AS OsName FROM tblIntuneDevice 
                                        LEFT JOIN tsysAndroidOs ON tblIntuneDevice.OsVersion = tsysAndroidOs.Version 
                                        WHERE AssetId = @AssetId", DB.NewDBParameter("@AssetId", assetId));

            var deviceRow = result.AsEnumerable().FirstOrDefault();

            if (deviceRow == null)
                return null;

            return Utils.DataRowToObject<IntuneDevice>(deviceRow);
        }

        /// <summary>
        /// Get all installed applications of an Intune device (by Asset ID)
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns></returns>
        public List<IntuneApplication> GetIntuneApplicationsForDeviceByAssetId(int assetId)
        {
            // Filtering on tblIntuneDevice.AssetId in the WHERE clause drops applications with no
            // device row, so only applications installed on this asset come back.
            var result = DB.ExecuteDataset(@"SELECT DisplayName, Version, SizeInByte, DeviceCount FROM tblIntuneApplication
                                          LEFT OUTER JOIN tblIntuneDeviceApplication ON tblIntuneApplication.Id = tblIntuneDeviceApplication.IntuneApplicationId
                                          LEFT OUTER JOIN tblIntuneDevice ON tblIntuneDeviceApplication.IntuneDeviceId = tblIntuneDevice.Id
                                          WHERE AssetId = @AssetId", DB.NewDBParameter("@AssetId", assetId));

            if (result == null)
                return null;

            return Utils.DataTableToList<IntuneApplication>(result);
        }

        /// <summary>
        /// Delete an IntuneDevice by asset id, all related tables will be clean up by foreign key constraints.
        /// </summary>
        /// <param name="assetId"></param>
        public void DeleteIntuneDeviceForAsset(int assetId)
        {
            // Only the device row is deleted here. Related rows are left to the database's foreign
            // key cascades, and the device's container stays until CleanupEmptyContainers runs.
            DB.ExecuteNonQuery(@"DELETE FROM tblIntuneDevice WHERE AssetId=@AssetId", 
                DB.NewDBParameter("@AssetId", assetId));
        }

        /// <summary>
        /// Cleanup all intune containers that have no more children devices connected to them.
        /// This happens after you manually delete devices from GARTATRO db.
        /// </summary>
        public void CleanupEmptyContainers()
        {
            // Deletes every container no device points to. This includes containers that had no
            // devices to begin with, not just those emptied by the last delete.
            DB.ExecuteNonQuery(@"DELETE FROM tblIntuneContainer WHERE NOT EXISTS (
                                    SELECT TOP 1 tblIntuneDevice.Id FROM tblIntuneDevice WHERE tblIntuneDevice.IntuneContainerId = tblIntuneContainer.Id)");
        }

        /// <summary>
        /// Get all app install action results of an Intune asset (by Asset ID)
        /// </summary>
        /// <param name="assetId"></param>
        /// <returns></returns>
        public List<IntuneDeviceActionResult> GetIntuneDeviceActionResultsForDeviceByAssetId(int assetId)
        {
            // The inner join means results whose device row is gone are not returned.
            var result = DB.ExecuteDataset(@"SELECT res.Id, res.IntuneDeviceId, res.ActionName, res.ActionState, res.StartDateTime, res.LastUpdatedDateTime FROM tblIntuneDeviceActionResult res
                                        INNER JOIN tblIntuneDevice ON res.IntuneDeviceId = tblIntuneDevice.Id
                                        WHERE tblIntuneDevice.AssetId = @AssetId", DB.NewDBParameter("@AssetId", assetId));

            if (result == null)
                return null;

            return Utils.DataTableToList<IntuneDeviceActionResult>(result);
        }
    }
}
