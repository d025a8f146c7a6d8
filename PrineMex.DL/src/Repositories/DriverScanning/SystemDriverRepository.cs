/*
 * Queries system drivers through Entity Framework: the names of the linked uni records for one
 * asset, the drivers matching a caller's predicate with their uni loaded, and the distinct uni ids
 * in use. Each method wraps the passed context in a ContextManager and runs one query.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.DriverScanning;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using System;
using System.Linq.Expressions;

namespace PrineMex.DL.Repositories.DriverScanning;

public class SystemDriverRepository(IDbContextFactory dbContextFactory) : RepositoryBase<SystemDriver>(dbContextFactory), ISystemDriverRepository
{
    public List<string> GetNamesByAssetId(int assetId, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        

        // Only drivers with a linked uni are kept, so an asset with none yields an empty list; the
        // same name is returned once per driver, as no Distinct is applied.
        return this.GetDbSet(ctx.Context)
            .AsSingleQuery()
            .Include(x => x.SystemDriverUni)
            .Where(x => x.SystemDriverUni != null && x.AssetId == assetId)
            .Select(x => x.SystemDriverUni.Name)
            .ToList();
    }

    public List<SystemDriver> FindBy(Expression<Func<SystemDriver, bool>> predicate, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        

        // The caller's predicate is applied after the include, so returned drivers carry their
        // uni.
        return this.GetDbSet(ctx.Context)
            .AsSingleQuery()
            .Include(x => x.SystemDriverUni)
            .Where(predicate)
            .ToList();
    }

    /// <summary>
    /// Each uni id appears once even when many drivers share it.
    /// </summary>
    public IEnumerable<int> GetAllDistinctSystemDriverUniIds(IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        

        // The ids are materialized before the context manager is disposed.
        return this.GetDbSet(ctx.Context)
            .Select(x => x.DriverUniId)
            .Distinct()
            .ToList();
    }
}
