/*
 * Reads, upserts and purges AssetRecognition records through Entity Framework Core. Lookups work
 * by asset id, by a list of asset ids, or by MAC address, and the date-ordered ones return the
 * newest first. Most methods build a ContextManager from the factory and the caller's context, and
 * dispose of it when they return.
 */
#pragma warning disable RS0030
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Recognition;

/// <inheritdoc />
[CLSCompliant(false)]
public partial class AssetRecognitionRepository : RepositoryBase<AssetRecognition>, IAssetRecognitionRepository, ICanRemoveOldAndUnlinked
{
    /// <inheritdoc />
    public AssetRecognitionRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    /// <inheritdoc />
    public AssetRecognition? GetByAssetId(int assetId, IDbContext? context)
    {
        // With no ordering, which record comes back is not fixed when an asset has several.
        // GetLatestByAssetId orders by date instead. Returns null when none match.
        using var contextManager = new ContextManager(DbContextFactory, context);

        var recognition = contextManager.Context
            .Set<AssetRecognition>()
            .FirstOrDefault(a => a.AssetId == assetId);

        return recognition;
    }

    /// <inheritdoc />
    public Dictionary<int, AssetRecognition> GetByAssetIds(List<int> assetIds, IDbContext? context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        // Sorting by date runs in the database, and AsEnumerable moves grouping into memory, where
        // GroupBy keeps the sorted order, so First is the newest. For example, records from days 3
        // and 7 for asset 5 keep day 7. Results are untracked.
        var recognitions = GetDbSet(contextManager.Context)
            .Where(r => assetIds.Contains(r.AssetId))
            .AsNoTracking();

        // Only the newest record is kept for each AssetId. An empty id list gives an empty
        // dictionary.
        return recognitions
            .OrderByDescending(r => r.RecognitionDate)
            .AsEnumerable()
            .GroupBy(a => a.AssetId)
            .ToDictionary(g => g.Key, g => g.First());
    }

    /// <inheritdoc />
    public AssetRecognition? GetLatestByAssetId(int assetId, IDbContext? context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        var recognition = contextManager.Context
            .Set<AssetRecognition>()
            .Where(a => a.AssetId == assetId)
            .OrderByDescending(r => r.RecognitionDate)
            .FirstOrDefault();

        return recognition;
    }

    /// <inheritdoc />
    public IList<AssetRecognition> GetByMacAddress(string macAddress, IDbContext? context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        // Returns an empty list when nothing matches.
        var recognition = contextManager.Context
            .Set<AssetRecognition>()
            .Where(a => a.MacAddress == macAddress)
            .OrderByDescending(r => r.RecognitionDate)
            .ToList();

        return recognition;
    }

    /// <inheritdoc />
    public bool ExistsByAssetId(int assetId, IDbContext context)
    {
        // Delegates to the base Any. Unlike the other methods, the context here is not nullable.
        return Any(p => p.AssetId == assetId, context);
    }

    /// <inheritdoc />
    public void AddOrUpdateAndSave(IEnumerable<AssetRecognition> entities, IDbContext? context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        var dbContext = contextManager.Context;

        // The whole batch is written by the single SaveChanges after the loop. An empty sequence
        // still reaches that call.
        foreach (var entity in entities)
        {
            dbContext.AddOrUpdate(entity);
        }

        contextManager.SaveChanges();
    }

    /// <summary>
    /// Removes recognitions older than the cutoff whose asset no longer exists.
    /// </summary>
    public int RemoveOldAndUnlinked(DateTime dateTimeToDelete, IDbContext context)
    {
        using var cm = new ContextManager(DbContextFactory, context);
        var assets = cm.Context.Set<Domain.Asset>();
        // ExecuteDelete issues one database delete, bypassing the change tracker, and returns the
        // number of rows removed. Old records whose asset still exists are kept, and the cutoff is
        // strict.
        return GetDbSet(cm.Context)
            .Where(r => r.RecognitionDate < dateTimeToDelete && !assets.Any(a => a.Id == r.AssetId))
            .ExecuteDelete();
    }
}
