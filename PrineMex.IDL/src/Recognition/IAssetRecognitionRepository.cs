/*
 * Extends the generic asset recognition repository and also ICanRemoveOldAndUnlinked, so
 * implementations must provide the date-based removal as well. It adds lookups by asset id, by a
 * list of asset ids, by MAC address, and an existence check.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition;

public interface IAssetRecognitionRepository :
	IRepositoryBase<AssetRecognition>, ICanRemoveOldAndUnlinked
{
	AssetRecognition GetByAssetId(int assetId, IDbContext context);
	/// <summary>
	/// Returns a dictionary keyed by int rather than the list shape that the fingerprint lookup
	/// over asset ids uses.
	/// </summary>
	Dictionary<int,AssetRecognition> GetByAssetIds(List<int> assetIds, IDbContext context);
	AssetRecognition GetLatestByAssetId(int assetId, IDbContext context);
	IList<AssetRecognition> GetByMacAddress(string macAddress, IDbContext context);
	bool ExistsByAssetId(int assetId, IDbContext context);
}
