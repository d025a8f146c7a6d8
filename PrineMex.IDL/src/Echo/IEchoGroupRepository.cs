/*
 * Declares echo group operations: reads of a group with its config, listings of all groups or
 * those changed since a sync time, the default group id, and last-changed resets for one or all
 * groups. It also adds checks that match an asset by assetUnique, IP and MAC address against
 * exclusive groups and scanning rules.
 */
using System;
using System.Collections.Generic;

using PrineMex.Domain.Echo;
using PrineMex.IDL.Base;
using PrineMex.Domain.Enums;

namespace PrineMex.IDL.Echo
{
	[CLSCompliant(false)]
	public interface IEchoGroupRepository : IRepositoryBase<EchoGroup>
	{
		EchoGroup GetGroupWithConfig(Guid groupId, EF.Toolkit.IDbContext context);
		List<EchoGroup> GetUpdatedGroups(DateTime lastSynced, EF.Toolkit.IDbContext context);
		List<EchoGroup> GetAllGroups(EF.Toolkit.IDbContext context);
		Guid GetDefaultGroupId(EF.Toolkit.IDbContext context);
		void ResetLastChangedForGroupId(Guid groupId, EF.Toolkit.IDbContext context);
		void ResetLastChangedForAllGroups(EF.Toolkit.IDbContext context);
		bool GetIsExclusive(string assetUnique, string ipAddress, string macAddress, EF.Toolkit.IDbContext context);
		/// <summary>
		/// Besides returning the DalteLorExclusiveMatchField, every normal return must assign
		/// matchedAssetId, and its int? type allows null.
		/// </summary>
		DalteLorExclusiveMatchField GetExclusiveMatches(string assetUnique, string ipAddress, string macAddress, EF.Toolkit.IDbContext context, out int? matchedAssetId);
		bool AnyExclusiveGroupExists(EF.Toolkit.IDbContext context);
		bool IsPerformanceScanningNotAllowed(string assetUnique, string ipAddress, string macAddress, EF.Toolkit.IDbContext context);
		bool IsUpdateScanserverEnabled(Guid groupId, EF.Toolkit.IDbContext context);
	}
}
