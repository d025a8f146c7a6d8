/*
 * Adds to the generic Oid data repository reads by asset id, which can be narrowed to a list of
 * Oid target ids. It also adds a query that returns int target ids for an asset, and a delete
 * scoped to the same pairing of asset and target ids.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Oid;

public interface IOidDataRepository : IRepositoryBase<OidData>
{
	IList<OidData> GetOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds, IDbContext context);
	IList<OidData> GetOidDataByAssetId(int assetId, IDbContext context);
	List<int> GetOidTargetsToDeleteByAssetId(int assetId, IDbContext context);
	void DeleteOidDataByAssetIdAndTargetIds(int assetId, List<int> oidTargetIds, IDbContext context);
}
