/*
 * Loads and bulk-deletes the AdProperty rows that belong to one AdObject id, each through a
 * ContextManager disposed on return.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ActiveDirectory;

public class AdPropertyRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AdProperty>(dbContextFactory), IAdPropertyRepository
{
    public List<AdProperty> GetAllByAdObjectId(int adObjectId, IDbContext context)
    {
        using var ContextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(ContextManager.Context)
            .Where(adProperty => adProperty.AdObjectId == adObjectId)
            .ToList();
    }

    public void RemoveAllFromAdObjectAndSave(int adObjectId, IDbContext context)
    {
        using var ContextManager = new ContextManager(DbContextFactory, context);
        // ExecuteDelete sends the delete straight to the database, bypassing the change tracker,
        // so properties already loaded in this context stay tracked and are not marked deleted; an
        // id with no rows deletes nothing.
        GetDbSet(ContextManager.Context)
            .Where(adProperty => adProperty.AdObjectId == adObjectId)
            .ExecuteDelete();
    }
}
