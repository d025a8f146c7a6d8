/*
 * Each method builds a context manager from the factory and the optional caller context, queries
 * the ChromeOs set through it, and disposes the manager when the method returns. Single-device
 * lookups and the OU listing pass their FetchType to the Include extension, which adds the Asset
 * navigation only for FullDetails, leaves the query unchanged for the other known values and
 * throws ArgumentOutOfRangeException for any other value. The remaining methods project columns or
 * assets instead of loading devices with navigations.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using PrineMex.IDL.ChromeOs;

namespace PrineMex.DL.Repositories.ChromeOs;

/// <summary>
/// Repository for ChromeOS devices.
/// </summary>
public sealed class ChromeOsRepository : RepositoryBase<Domain.ChromeOs.ChromeOs>, IChromeOsRepository
{
    /// <summary>
    /// Initializes a new instance of <see cref="ChromeOsRepository"/>.
    /// </summary>
    public ChromeOsRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

    /// <inheritdoc />
    public Domain.ChromeOs.ChromeOs? GetChromeOsByAssetId(int id, FetchType fetchType, IDbContext? context)
    {
        using IContextManager contextManager =
            new ContextManager(DbContextFactory, context);

        // FirstOrDefault gives null when no device has this asset id; with no ordering, the
        // database picks the row if several match.
        return GetDbSet(contextManager.Context)
            .Where(x => x.AssetId == id)
            .Include(fetchType)
            .FirstOrDefault();
    }

    /// <inheritdoc />
    public List<Domain.ChromeOs.ChromeOs> GetAllByOuPath(string ouPath, FetchType fetchType, IDbContext? context)
    {
        using IContextManager contextManager =
            new ContextManager(DbContextFactory, context);

        // The OU path must match exactly, so devices in child OUs are not returned.
        return GetDbSet(contextManager.Context).Where(x => x.OrgUnitPath == ouPath).Include(fetchType).ToList();
    }

    /// <inheritdoc />
    public List<ChromeOsDeviceInfo> GetAllChromeOsByDeviceIds(List<string> ids, IDbContext? context)
    {
        using IContextManager contextManager =
            new ContextManager(DbContextFactory, context);

        // The Contains is sent to the database as an IN list, and an empty list matches no rows;
        // the projection reads only three columns instead of whole entities.
        return GetDbSet(contextManager.Context).Where(x => ids.Contains(x.DeviceId)).Select(x => new ChromeOsDeviceInfo
        {
            Id = x.Id,
            DeviceId = x.DeviceId,
            AssetId = x.AssetId,
        }).ToList();
    }

    /// <inheritdoc />
    public Domain.ChromeOs.ChromeOs? GetChromeOsByDeviceId(string id, FetchType fetchType, IDbContext? context)
    {
        using IContextManager contextManager =
            new ContextManager(DbContextFactory, context);

        return GetDbSet(contextManager.Context)
            .Where(x => x.DeviceId == id)
            .Include(fetchType)
            .FirstOrDefault();
    }

    /// <inheritdoc />
    public string GetOuByAssetId(int id, IDbContext? context)
    {
        using IContextManager contextManager =
            new ContextManager(DbContextFactory, context);

        // The org unit path comes from the first device the base FirstOrDefault finds for the
        // asset id.
        return FirstOrDefault(x => x.AssetId == id, contextManager.Context).OrgUnitPath;
    }

    /// <inheritdoc />
    public List<Asset> GetAllChromeOsAssets(IDbContext? context)
    {
        using IContextManager contextManager =
            new ContextManager(DbContextFactory, context);

        // The ! only silences the nullable warning and filters out no rows; one Asset is produced
        // per device.
        return GetDbSet(contextManager.Context).Select(x => x.Asset!).ToList();
    }
}
