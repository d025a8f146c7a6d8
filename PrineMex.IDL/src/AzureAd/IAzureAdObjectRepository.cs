/*
 * Adds Azure AD object lookups to the shared repository contract: by asset id, by device Guid, and
 * lists of users, groups and devices.
 */
using System;
using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AzureAd
{
	public interface IAzureAdObjectRepository : IRepositoryBase<AzureAdObject>
	{
		AzureAdObject FindByAssetId(int id, IDbContext context);
		/// <summary>
		/// The result is a nullable int, so callers must handle a null asset id. disableTracking
		/// defaults to false, so callers pass true explicitly to use the other mode.
		/// </summary>
		int? GetAssetIdByDeviceId(Guid deviceId, IDbContext context, bool disableTracking = false);
		List<AzureAdObject> GetAllAdObjectsUsers(IDbContext context);
		List<AzureAdObject> GetAllAdObjectsGroups(IDbContext context);
		List<AzureAdObject> GetAllAdObjectsDevices(IDbContext context);
	}
}
