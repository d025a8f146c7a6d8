/*
 * Reads, bulk-deletes and adds BitLocker recovery key rows tied to one AD object id; each method
 * wraps the caller's context in a ContextManager that is disposed when the method returns.
 */
namespace PrineMex.DL.Repositories.ActiveDirectory;

using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.Domain.ActiveDirectory;

public class BitLockerRecoveryKeyRepository : RepositoryBase<BitLockerRecoveryKey>, IBitLockerRecoveryKeyRepository
{
    public BitLockerRecoveryKeyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public List<BitLockerRecoveryKey> GetByAdObjectId(int adObjectId, IDbContext context)
    {
        using var internalContext = new ContextManager(this.DbContextFactory, context);

        // ToList runs the query now, before the manager is disposed at method end.
        return this.GetDbSet(internalContext.Context)
            .Where(k => k.AdObjectId == adObjectId)
            .ToList();
    }

    public void RemoveByAdObjectId(int adObjectId, IDbContext context)
    {
        using var internalContext = new ContextManager(this.DbContextFactory, context);

        // ExecuteDelete sends a single DELETE to the database without loading the rows, so no
        // SaveChanges call is needed.
        this.GetDbSet(internalContext.Context)
            .Where(k => k.AdObjectId == adObjectId)
            .ExecuteDelete();
    }

    public void AddAndSave(List<BitLockerRecoveryKey> keys, IDbContext context)
    {
        using var internalContext = new ContextManager(this.DbContextFactory, context);

        foreach (var key in keys)
        {
            this.Add(key, context);
        }

        // One save after the loop writes every added key together.
        internalContext.SaveChanges();
    }
}
