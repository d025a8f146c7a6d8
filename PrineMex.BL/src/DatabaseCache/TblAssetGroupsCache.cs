/*
 * Caches the id, name and dynamic flag of every asset group through SimpleDataCache. The rows come
 * from tblAssetGroups in the database named by DatabaseValues.MainEntryName, and each row becomes
 * one TblAssetGroupsCachedRow.
 */
using PrineMex.Utilities.Caching;
using System.Data;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.DatabaseCache
{
	public class TblAssetGroupsCache : SimpleDataCache<int, TblAssetGroupsCachedRow>
	{
		public TblAssetGroupsCache()
		{ }

		protected override System.Data.DataTable LoadData(System.Data.IDbConnection conn)
		{
			// The database name is joined in as a compile-time constant, so the query takes no
			// parameters.
			const string query = "SELECT AssetGroupID, AssetGroupName, DynamicAssetGroup FROM " + DatabaseValues.MainEntryName + ".dbo.tblAssetGroups";
			return DB.Instance.ExecuteDataset(conn, query);
		}

		protected override TblAssetGroupsCachedRow CreateData(DataRow data)
		{
			return new TblAssetGroupsCachedRow(Utilities.Utils.FixDbNullInt(data["AssetGroupID"]),
				Utilities.Utils.FixDbNull<string>(data["AssetGroupName"]),
				Utilities.Utils.FixDbNull<bool>(data["DynamicAssetGroup"]));
		}
	}
}
