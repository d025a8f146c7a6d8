/*
 * Maps a FetchType to the related data that EF Core eagerly loads with an organization-group
 * query, so callers choose how much of the user, device and asset graph comes back.
 */
using System;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.VMwareWorkspaceOneUem;

public static class VMwareWorkspaceOneUemRepositoryExtensions
{
	public static IQueryable<VMwareWorkspaceOneUemOrganizationGroup> Include(this IQueryable<VMwareWorkspaceOneUemOrganizationGroup> query,
		FetchType fetchType)
	{
		switch (fetchType)
		{
			// Returns the query unchanged, so the navigation collections stay unloaded.
			case FetchType.Basic:
				return query;
			// Devices is included three times because each ThenInclude chain follows one path, and
			// EF Core merges the repeated Include into a single load.
			case FetchType.BasicAssetAndRelationships:
				return query
					.Include(x => x.VMwareWorkspaceOneUemUsers)
					.Include(x => x.VMwareWorkspaceOneUemDevices)
					.ThenInclude(y => y.Asset)
					.ThenInclude(y => y.AssetMacAddresses)
					.Include(x => x.VMwareWorkspaceOneUemDevices)
					.ThenInclude(y => y.Asset)
					.ThenInclude(y => y.AssetCustom)
					.Include(x => x.VMwareWorkspaceOneUemDevices)
					.ThenInclude(y => y.Asset)
					.ThenInclude(y => y.Operatingsystems);
			// Loads the same graph as above, plus each device's applications.
			case FetchType.Full:
				return query
					.Include(x => x.VMwareWorkspaceOneUemUsers)
					.Include(x => x.VMwareWorkspaceOneUemDevices)
					.ThenInclude(y => y.Asset)
					.ThenInclude(y => y.AssetMacAddresses)
					.Include(x => x.VMwareWorkspaceOneUemDevices)
					.ThenInclude(y => y.Asset)
					.ThenInclude(y => y.AssetCustom)
					.Include(x => x.VMwareWorkspaceOneUemDevices)
					.ThenInclude(y => y.Asset)
					.ThenInclude(y => y.Operatingsystems)
					.Include(x => x.VMwareWorkspaceOneUemDevices)
					.ThenInclude(y => y.VMwareWorkspaceOneUemApplications);
			// Any other value, such as an integer cast to FetchType, throws here instead of
			// returning a query.
			default:
				throw new ArgumentOutOfRangeException(nameof(fetchType), fetchType, null);
		}
	}
}
