/*
 * Finds the AdObject that belongs to one asset through its AdComputers, and deletes an object
 * together with its computers directly in the database.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.ActiveDirectory;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ActiveDirectory;

public class AdObjectRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AdObject>(dbContextFactory), IAdObjectRepository
{
    public AdObject? GetByAssetId(int assetId, IDbContext context)
    {
        using var ContextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(ContextManager.Context)
            .AsSingleQuery()
            .Include(adObject => adObject.AdComputers)
            .FirstOrDefault(adObject => adObject.AdComputers.Count > 0 && adObject.AdComputers.All(adComputer => adComputer.AssetId == assetId));
    }

    public void RemoveAndSave(AdObject? adObject, IDbContext context)
    {
        if (adObject == null)
        {
            return;
        }

        using var ContextManager = new ContextManager(DbContextFactory, context);
        // Computers go first so none still refers to the object when it is deleted; both
        // ExecuteDelete calls run at once, without SaveChanges.
        ContextManager.Context.Set<AdComputer>()
            .Where(adComputer => adComputer.AdObjectId == adObject.Id)
            .ExecuteDelete();
        ContextManager.Context.Set<AdObject>()
            .Where(ado => ado.Id == adObject.Id)
            .ExecuteDelete();
    }
}
