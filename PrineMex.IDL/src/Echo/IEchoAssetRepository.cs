/*
 * Declares echo asset operations keyed either by a Guid echo asset id or by an int asset id. It
 * covers enabled checks, updates of status, group id and asset id, and lookup by group. It also
 * lists assets by relay key, either all of them or those changed since a sync time.
 */
using System;
using System.Collections.Generic;

using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Echo
{
	public interface IEchoAssetRepository : IRepositoryBase<EchoAsset>
	{
		bool IsAssetEnabled(Guid echoAssetId, EF.Toolkit.IDbContext context);
		EchoAsset FindByAssetId(int assetId, EF.Toolkit.IDbContext context);
		void UpdateAssetStatus(EchoAsset asset, EchoAssetStatus status, EF.Toolkit.IDbContext context);
		void UpdateAssetGroupId(EchoAsset asset, Guid groupId, EF.Toolkit.IDbContext context);
		void UpdateAssetId(EchoAsset asset, int assetId, EF.Toolkit.IDbContext context);
		EchoAsset GetEchoAssetWithGroup(Guid groupId, EF.Toolkit.IDbContext context);
		/// <summary>
		/// Takes the same relay key as GetCompanyAssets, together with a lastSynced time.
		/// </summary>
		List<EchoAsset> GetUpdatedAssets(Guid relayKey, DateTime lastSynced, EF.Toolkit.IDbContext context);
		void RemoveById(Guid echoAssetId, EF.Toolkit.IDbContext context);
		List<EchoAsset> GetCompanyAssets(Guid relayKey, EF.Toolkit.IDbContext context);
	}
}
