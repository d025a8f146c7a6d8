using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using Atype = PrineMex.Utilities.BaseClasses.AssetTypes;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;

namespace PrineMex.DL.Repositories;

/// <summary>
/// Asset repository
/// </summary>
public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
{
    /// <summary>
    /// Gets the asset by asset unique.
    /// </summary>
    /// <param name="computerUnique">The computer unique.</param>
    /// <param name="context">The db context.</param>
    /// <returns></returns>
    public Asset GetAssetByAssetUnique(string computerUnique, IDbContext context, bool disableTracking = false)
    {
        Asset asset = null;
        // Null or empty input returns null without opening a context.
        if (!String.IsNullOrEmpty(computerUnique))
        {
            computerUnique = computerUnique.ToLowerInvariant();
            using ContextManager contextManager = new ContextManager(DbContextFactory, context);

            // With tracking off, changes to the returned asset are not picked up by a later save
            // on this context.
            IQueryable<Asset> query = disableTracking
                ? GetDbSet(contextManager.Context).AsNoTracking()
                : GetDbSet(contextManager.Context);

            asset = query
                .Include(x => x.AssetMacAddresses)
                .Include(x => x.SnmpInfos)
                .Include(x => x.AssetCustom)
                .Include(x => x.Operatingsystems)
                .FirstOrDefault(ass => ass.AssetUnique.ToLower() == computerUnique);

            // Callers can add to these collections without a null check.
            if (asset != null && asset.AssetMacAddresses == null)
            {
                asset.AssetMacAddresses = new List<AssetMacAddress>();
            }

            if (asset != null && asset.SnmpInfos == null)
            {
                asset.SnmpInfos = new List<SnmpInfo>();
            }
        }

        return asset;
    }

    /// <summary>
    /// Gets a set of assets that are types of 208 (monitors) and do not have extended displays as AssetCustom information
    /// </summary>
    /// <param name="lastAssetId">The latest asset id</param>
    /// <param name="context">The dbcontext</param>
    /// <param name="take">The amount of assets to retrieve</param>
    /// <returns>Monitors that don't have extended displays assocaited to them as AssetCustom</returns>
    public List<Asset> GetMonitorsWithoutExtendedDisplayAfter(
        int lastAssetId,
        IDbContext context,
        int take)
    {
        using ContextManager contextManager = new ContextManager(DbContextFactory, context);
        // Keyset paging: pass the highest Id from the previous page as lastAssetId, starting at 0
        // if ids are positive. With take = 50, a page ending at Id 812 means the next call uses
        // 812.
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(x => x.AssetCustom)
            .Where(x => (int)x.Assettype == ((int)Atype.Monitor) && x.Id > lastAssetId && x.AssetCustom.Any(ac => ac.ExtendedDisplayUniId == default(int?)))
            .OrderBy(x => x.Id)
            .Take(take)
            .AsNoTracking()
            .ToList();
    }

    /// <summary>
    /// Gets the assets from group.
    /// </summary>
    /// <param name="groupId">The group id.</param>
    /// <param name="context">The db context.</param>
    /// <returns></returns>
    public IList<Asset> GetAssetsFromGroup(int groupId, IDbContext context)
    {
        using ContextManager contextManager = new ContextManager(DbContextFactory, context);
        AssetGroup assetGroup = contextManager.Context.Set<AssetGroup>()
            .AsSingleQuery()
			.Include(x => x.Assets)
            .FirstOrDefault(ag => ag.AssetGroupId == groupId);

        // A missing group gives an empty list rather than null. Otherwise the list is the group's
        // loaded Assets, without their related details.
        return assetGroup == null ? new List<Asset>(0) : assetGroup.Assets;

    }

    /// <summary>
    /// Gets the asset by mac address.
    /// </summary>
    /// <param name="macAddress">The mac address.</param>
    /// <param name="context">The db context.</param>
    /// <returns></returns>
    public Asset GetAssetByMacAddress(string macAddress, IDbContext context, bool disableTracking = false)
    {
        if (string.IsNullOrEmpty(macAddress))
            return null;
        macAddress = macAddress.ToLowerInvariant();

        using ContextManager contextManager = new ContextManager(DbContextFactory, context);

        IQueryable<Asset> query = disableTracking
            ? GetDbSet(contextManager.Context).AsNoTracking()
            : GetDbSet(contextManager.Context);

        var asset = query
            .Include(x => x.AssetMacAddresses)
            .Include(x => x.SnmpInfos)
            .Include(x => x.AssetCustom)
            .Include(x => x.Operatingsystems)
            .FirstOrDefault(ass =>
            ass.Mac.ToLower() == macAddress || ass.AssetMacAddresses.Any(amac => amac.Mac.ToLower() == macAddress));

        if (asset == null)
            return null;

        if (asset.AssetMacAddresses == null)
        {
            asset.AssetMacAddresses = new List<AssetMacAddress>();
        }

        if (asset.SnmpInfos == null)
        {
            asset.SnmpInfos = new List<SnmpInfo>();
        }

        return asset;
    }
}
