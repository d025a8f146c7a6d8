/*
 * Reads Software rows for assets through Entity Framework Core. Each method opens a ContextManager
 * from the injected factory and the caller's context, and disposes it when the method returns.
 * Queries filter by asset or software id, optionally eager-load SoftwareUni or CatalogSoftware,
 * and run with ToList or FirstOrDefault before disposal. One method finds assets whose rows repeat
 * on every grouped column.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Softwares;
using PrineMex.IDL.Softwares;

namespace PrineMex.DL.Repositories.Softwares;

[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "IdentifierTypo")]
[CLSCompliant(false)]
public class SoftwareRepository : RepositoryBase<Software>, ISoftwareRepository
{
    public SoftwareRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public IList<Software> GetSoftwareAndUnisByAssetId(int assetId, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        // AsSingleQuery loads each row with its SoftwareUni in one joined SQL query instead of
        // split queries.
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Where(s => s.AssetId == assetId)
            .Include(s => s.SoftwareUni)
            .ToList();
    }

    public ICollection<Software> GetSoftwareByAssetIdOrderedByMostRecent(int assetId, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        // Results are detached from the context; newest LastChanged comes first, and rows with
        // equal LastChanged are ordered by later InstallDate.
        return GetDbSet(contextManager.Context)
            .AsNoTracking()
            .Where(s => s.AssetId == assetId)
            .OrderByDescending(s => s.LastChanged)
            .ThenByDescending(s => s.InstallDate)
            .ToList();
    }

    public IList<Software> GetSoftwareAndCatalogInfoByAssetIds(List<int> assetIds, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        // Contains becomes an SQL IN filter, so an empty id list returns no rows.
        return GetDbSet(contextManager.Context)
            .Where(s => assetIds.Contains(s.AssetId))
            .Include(s => s.CatalogSoftware)
            .ToList();
    }

    /// <summary>
    /// Sets the first catalog entry, or null when the list is empty, and returns the same instance.
    /// </summary>
    private Software CatalogSoftware(Software xsof, List<CatalogSoftware> catalogSofts)
    {
        xsof.CatalogSoftware = catalogSofts.FirstOrDefault();
        return xsof;
    }

    public DateTime GetLastScannedByAssetId(int assetId, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        var scannedSoftware = GetDbSet(contextManager.Context)
            .Where(s => s.AssetId == assetId)
            .ToList();
        // Max throws on an empty sequence, so an asset with no rows returns DateTime.MinValue
        // instead.
        return scannedSoftware.Count > 0
            ? scannedSoftware.Max(soft => soft.LastChanged)
            : DateTime.MinValue;
    }

    public IEnumerable<int> GetAllDistinctSoftwareUniIds(IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(contextManager.Context)
            .Select(x => x.SoftwareUniId)
            .Distinct()
            .ToList();
    }

    public Software GetBySoftwareId(int softwareId, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Where(s => s.Id == softwareId)
            .Include(s => s.SoftwareUni)
            .FirstOrDefault();
    }

    public IList<Software> GetByAssetIdAndSoftwareName(int assetId, string softwareName, IDbContext context)
    {
        // Lowercased once here while the column is lowercased in SQL, so matching is a
        // case-insensitive substring test: "office" matches "Microsoft Office". A null name throws
        // here.
        softwareName = softwareName.ToLowerInvariant();
        using var contextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Where(s => s.AssetId == assetId)
            .Where(s => s.SoftwareUni.SoftwareName.ToLower().Contains(softwareName))
            .Include(s => s.SoftwareUni)
            .ToList();
    }

    public IList<int> GetDuplicateSoftwareAssetIds(IDbContext context, int amountOfAssetIdsToTake)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        // A group counts as a duplicate when two or more rows of one asset agree on all eight key
        // columns.
        var grouped = GetDbSet(contextManager.Context)
            .GroupBy(s => new
            {
                s.AssetId,
                s.SoftwareUniId,
                s.SoftwareVersion,
                s.CurrentUser,
                s.MSI,
                s.MsStore,
                s.InstallLocation,
                s.Is32Bit
            })
            .Where(g => g.Count() > 1);

        // Distinct is needed because one asset can have several duplicate groups; with no
        // ordering, which assets Take keeps is not fixed.
        return grouped
            .Select(g => g.Key.AssetId)
            .Distinct()
            .Take(amountOfAssetIdsToTake)
            .ToList();
    }
}
