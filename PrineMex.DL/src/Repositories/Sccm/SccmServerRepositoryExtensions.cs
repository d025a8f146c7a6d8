/*
 * Chooses which related entities EF Core eager-loads when SccmServer rows are queried, based on a
 * FetchType value. Lean leaves the query unchanged. GetByAssetId loads the server's asset with its
 * MAC addresses and custom data, and does the same for each asset under each of the server's
 * sites. GetBySccmServerId loads that same graph plus each site asset's softwares and network
 * adapters. The method only shapes the query, so it must be applied before the query runs.
 */
using System.Linq;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Sccm;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Sccm;

/// <summary>
/// Extension methods for SccmServerRepository
/// </summary>
public static class SccmServerRepositoryExtensions
{
    /// <summary>Include method for the getter functions.</summary>
    public static IQueryable<SccmServer> Include(this IQueryable<SccmServer> query, FetchType fetchType)
    {
        // Only three FetchType values are handled; any other value throws instead of quietly
        // loading nothing.
        switch (fetchType)
        {
            case FetchType.Lean:
                // No navigation properties are added, so this query does not load Asset or
                // SccmSites.
                return query;
            case FetchType.GetByAssetId:
                // ThenInclude continues only from the preceding Include, so each leaf collection
                // needs its own chain from the root, which is why Asset and SccmSites appear
                // twice.
                return query
                    .Include(sccmServer => sccmServer.Asset)
                    .ThenInclude(asset => asset.AssetMacAddresses)
                    .Include(sccmServer => sccmServer.Asset)
                    .ThenInclude(asset => asset.AssetCustom)
                    .Include(sccmServer => sccmServer.SccmSites)
                    .ThenInclude(sccmSite => sccmSite.SccmAssets)
                    .ThenInclude(sccmAsset => sccmAsset.Asset)
                    .ThenInclude(asset => asset.AssetMacAddresses)
                    .Include(sccmServer => sccmServer.SccmSites)
                    .ThenInclude(sccmSite => sccmSite.SccmAssets)
                    .ThenInclude(sccmAsset => sccmAsset.Asset)
                    .ThenInclude(asset => asset.AssetCustom);
            case FetchType.GetBySccmServerId:
                // Four SccmSites chains are needed here to reach the two Asset collections,
                // SccmSoftwares and SccmNetworkAdapters.
                return query.Include(sccmServer => sccmServer.Asset)
                    .ThenInclude(asset => asset.AssetMacAddresses)
                    .Include(sccmServer => sccmServer.Asset)
                    .ThenInclude(asset => asset.AssetCustom)
                    .Include(sccmServer => sccmServer.SccmSites)
                    .ThenInclude(sccmSite => sccmSite.SccmAssets)
                    .ThenInclude(sccmAsset => sccmAsset.Asset)
                    .ThenInclude(asset => asset.AssetMacAddresses)
                    .Include(sccmServer => sccmServer.SccmSites)
                    .ThenInclude(sccmSite => sccmSite.SccmAssets)
                    .ThenInclude(sccmAsset => sccmAsset.Asset)
                    .ThenInclude(asset => asset.AssetCustom)
                    .Include(sccmServer => sccmServer.SccmSites)
                    .ThenInclude(sccmSite => sccmSite.SccmAssets)
                    .ThenInclude(sccmAsset => sccmAsset.SccmSoftwares)
                    .Include(sccmServer => sccmServer.SccmSites)
                    .ThenInclude(sccmSite => sccmSite.SccmAssets)
                    .ThenInclude(sccmAsset => sccmAsset.SccmNetworkAdapters);
            default:
                // The exception carries both the parameter name and the unhandled value.
                throw new System.ArgumentOutOfRangeException(nameof(fetchType), fetchType, null);
        }
    }
}
