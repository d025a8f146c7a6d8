/*
 * Reads asset groups from tblAssetGroups. The AssetGroup column is also returned under the alias
 * Name, so row mapping can fill a Name property.
 */
using System.Collections.Generic;
using System.Data;
using LS.Models;
using System.Linq;

namespace LS.DAL
{
    public class AssetGroupRepository
    {
        public AssetGroupRepository()
        {
        }

        public List<AssetGroup> GetAssetGroups()
        {
            return Utils.DataTableToList<AssetGroup>(DB.ExecuteDataset("SELECT *, AssetGroup as Name FROM tblAssetGroups ORDER BY AssetGroup"));
        }

        public AssetGroup GetAssetGroup(int id)
        {
            var data = DB.ExecuteDataset("SELECT *, AssetGroup as Name FROM tblAssetGroups WHERE AssetGroupId=@AssetGroupId",
                DB.NewDBParameter("@AssetGroupId", id)).AsEnumerable().FirstOrDefault();

            // An unknown id yields no row, and the method then returns null instead of an object.
            if (data == null)
                return null;

            return Utils.DataRowToObject<AssetGroup>(data);
        }
    }
}
