/*
 * Loads the asset types excluded from scanning on this server and caches one row per type.
 * LoadData runs the server-filtered query, and CreateData turns each returned AssetType value into
 * a row whose Id is that type number, which becomes the cache key.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

/// <summary>
/// Each key is an asset type number. A type is excluded from scanning when it is present in this
/// cache.
/// </summary>
public class TsysAssetTypeExcludeCache : SimpleDataCache<int, ITsysAssetTypeExcludeCachedRow>, ITsysAssetTypeExcludeCache
{
	private readonly IScanConfig scanConfig;

	public TsysAssetTypeExcludeCache(IScanConfig scanConfig)
	{
		this.scanConfig = scanConfig;
	}

	/// <summary>
	/// The inner join drops any exclusion whose CloudID has no CloudIdentity row. The WHERE clause
	/// takes rows pinned to this server, plus unpinned rows whose cloud identity was last seen
	/// here.
	/// </summary>
	protected override DataTable LoadData(IDbConnection conn) =>
		DB.Instance.ExecuteDataset(
			conn,
			"SELECT AssetType" +
			" FROM tsysAssetTypeExclude" +
			" INNER JOIN CloudIdentity ON tsysAssetTypeExclude.CloudID = CloudIdentity.CloudID" +
			" WHERE ThisServer = @server OR (ThisServer IS NULL AND CloudIdentity.LastKnownServer = @server)",
			DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));

	protected override ITsysAssetTypeExcludeCachedRow CreateData(DataRow data) =>
		new TsysAssetTypeExcludeCachedRow(Utils.FixDbNullInt(data["AssetType"]));
}

public class TsysAssetTypeExcludeCachedRow : ITsysAssetTypeExcludeCachedRow
{
	public TsysAssetTypeExcludeCachedRow(int assetType)
	{
		this.Id = assetType;
	}

	public int Id { get; private set; }
}
