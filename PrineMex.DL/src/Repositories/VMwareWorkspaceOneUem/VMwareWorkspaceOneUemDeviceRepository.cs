/*
 * Looks up Workspace ONE UEM device rows through the base repository's DbSet, using a
 * caller-supplied context. Single lookups return null when nothing matches. The batch methods
 * filter by a UUID list, pull rows into memory and group by Uuid, so each UUID maps to one entry.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL;
using PrineMex.IDL.VMwareWorkspaceOneUem;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using Microsoft.Extensions.Logging;

namespace PrineMex.DL.Repositories.VMwareWorkspaceOneUem;

public partial class VMwareWorkspaceOneUemDeviceRepository : RepositoryBase<VMwareWorkspaceOneUemDevice>, IVMwareWorkspaceOneUemDeviceRepository
{
    public VMwareWorkspaceOneUemDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

    public VMwareWorkspaceOneUemDevice? FindByAssetId(int assetId, IDbContext context)
    {
        // Delegates to the base FirstOrDefault, so a missing asset id yields null.
        return FirstOrDefault(x => x.AssetId == assetId, context);
    }

    public VMwareWorkspaceOneUemDevice? FindByUuid(string uuid, FetchType fetchType, IDbContext context)
    {
        // Only the argument is lowercased; a stored Uuid with uppercase letters will not match.
        return GetDbSet(context)
            .Include(fetchType)
            .FirstOrDefault(x => x.Uuid == uuid.ToLower());
    }

    public Dictionary<string, Asset?> GetAssetsByUuids(List<string> uuidList, IDbContext context)
    {
        // Uuids are matched exactly as given. AsEnumerable runs the grouping in memory after SQL
        // filtering and projection.
        var data = GetDbSet(context)
            .Where(x => uuidList.Contains(x.Uuid))
            .AsNoTracking()
            .Select(x => new {
                x.Id,
                x.Uuid,
                x.Asset
            })
            .AsEnumerable()
            .GroupBy(x => x.Uuid)
            .ToDictionary(
                g => g.Key,
                g => g.Select(x => x.Asset).FirstOrDefault());
        

        // With duplicate Uuid rows, the Asset of whichever row comes first is kept; no ordering is
        // applied. The value may be null.
        return data;
    }

    public IReadOnlyDictionary<string, DeviceAppSnapshot> GetApplicationSnapshotByUuids(List<string> uuidList, IDbContext context)
    {
        // Include loads each device's applications in the same query, so the snapshots carry them.
        var rawDevices = GetDbSet(context)
            .Where(x => uuidList.Contains(x.Uuid))
            .Include(x => x.VMwareWorkspaceOneUemApplications)
            .AsNoTracking()
            .AsEnumerable();

        // GroupBy makes duplicate Uuid rows collapse to one entry, so the dictionary never throws
        // on a repeated key; a uuid with no row is simply absent from the result.
        var deviceAppSnapshot = (rawDevices ?? Enumerable.Empty<VMwareWorkspaceOneUemDevice>())
            .GroupBy(x => x.Uuid)
            .ToDictionary(
                x => x.Key,
                x => new DeviceAppSnapshot(x.First().LastSeen, x.First().VMwareWorkspaceOneUemApplications));
        
        return deviceAppSnapshot;
    }
}
