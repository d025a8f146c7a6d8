/*
 * Reads LastScan rows for an asset: either the single row for one wait-time type or all of the
 * asset's rows. Each query runs through a ContextManager built from the factory and the caller's
 * optional context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using System.Linq;
using System.Collections.Generic;
using IDbContext = Ralvorix.EF.Toolkit.IDbContext;
using IDbContextFactory = Ralvorix.EF.Toolkit.IDbContextFactory;


namespace PrineMex.DL.Repositories
{
    public class LastScanRepository(IDbContextFactory dbContextFactory)
        : RepositoryBase<LastScan>(dbContextFactory), ILastScanRepository
    {
        public LastScan GetLastScanByAssetIdAndCode(int assetId, WaitTimeType type, IDbContext context)
        {
            using var context1 = new ContextManager(DbContextFactory, context);
            // The enum is cast to int to compare it with CFGcode. FirstOrDefault gives null when
            // the asset has no row with that code.
            return GetDbSet(context1.Context)
                .FirstOrDefault(x => x.AssetID == assetId && x.CFGcode == (int)type);
        }

        public IList<LastScan> GetLastScanByAssetId(int assetId, IDbContext context)
        {
            using var context1 = new ContextManager(DbContextFactory, context);
            // ToList runs the query before context1 is disposed at the end of the method, so the
            // caller never enumerates a query after that point.
            return GetDbSet(context1.Context).Where(x => x.AssetID == assetId).ToList();
        }

    }
}
