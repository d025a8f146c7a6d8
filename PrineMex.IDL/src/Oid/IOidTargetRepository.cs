/*
 * Adds to the generic Oid target repository a list lookup on several criteria, a single lookup by
 * target id, and two membership checks.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Oid;

public interface IOidTargetRepository : IRepositoryBase<OidTarget>
{
	List<OidTarget> GetOidTargets(int assetId, int assetType, string manufacturer, string model, string ipAddress, string scanServer, IDbContext context);

	OidTarget GetOidTarget(int targetId, IDbContext context);

	bool IsAssetIdInReport(int assetId, string reportQuery, IDbContext context);

	/// <summary>
	/// Unlike every other member here, this check takes no context, only the group id, the asset id
	/// and a scan server name.
	/// </summary>
	bool IsAssetIdInDynamicGroup(int assetGroupId, int assetId, string scanServer);
}
