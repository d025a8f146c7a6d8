/*
 * Adds to the generic asset fingerprint repository list lookups for one asset id and for a list of
 * asset ids.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Recognition;

public interface IAssetFingerPrintRepository : IRepositoryBase<AssetFingerPrint>
{
	IList<AssetFingerPrint> GetByAssetId(int assetId, IDbContext context);
	IList<AssetFingerPrint> GetByAssetIds(List<int> assetIds, IDbContext context);
}
