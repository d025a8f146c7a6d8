/*
 * Reads certificate locations for one asset. One method returns only certificate ids and the other
 * returns location rows with their certificates. Both materialise results with ToList before the
 * context manager is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.CertificateScanning;
using PrineMex.IDL.CertificateScanning;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.CertificateScanning;

public class CertificateLocationRepository : RepositoryBase<CertificateLocation>, ICertificateLocationRepository
{
    public CertificateLocationRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    /// <summary>
    /// There is no Distinct, so a certificate found at several locations on the asset appears once
    /// per location.
    /// </summary>
    public List<long> GetCertificateIdsByAssetId(int assetId, IDbContext dbContext = null)
    {
        using var ctxManager = new ContextManager(DbContextFactory, dbContext);

        return GetDbSet(ctxManager.Context)
            .Where(cl => cl.AssetId == assetId)
            .Select(cl => cl.CertificateId)
            .ToList();
    }

    public ICollection<CertificateLocation> GetCertificateLocationsForAsset(int assetId, IDbContext context)
    {
        using var ctxManager = new ContextManager(DbContextFactory, context);

        // Results are not tracked, so edits to them are not saved by this context unless
        // reattached. The certificate Include is loaded in the same SQL statement.
        return ctxManager.Context.Set<CertificateLocation>()
            .AsNoTracking()
            .AsSingleQuery()
            .Include(cl => cl.Certificate)
            .Where(cl => cl.AssetId == assetId)
            .ToList();
    }
}
