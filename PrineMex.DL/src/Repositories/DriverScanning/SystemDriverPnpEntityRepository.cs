/*
 * Loads SystemDriverPnpEntity rows whose Name is in a given list, through a ContextManager over
 * the supplied context that is disposed after the list is built.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.DriverScanning;
using Ralvorix.EF.Toolkit;
using System.Linq;
using System.Collections.Generic;
using PrineMex.Utilities.ELinq;

namespace PrineMex.DL.Repositories.DriverScanning;

public class SystemDriverPnpEntityRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<SystemDriverPnpEntity>(dbContextFactory), ISystemDriverPnpEntityRepository
{
    public List<SystemDriverPnpEntity> GetSystemDriverPnpEntitiesByDriverNames(List<string> driverNames, IDbContext context)
    {
        // A null or empty list returns an empty list without touching the database.
        if (driverNames.IsNullOrEmpty())
        {
            return new ();
        }
        
        using var ctx = new ContextManager(DbContextFactory, context);
        

        return GetDbSet(ctx.Context)
            .Where(x => driverNames.Contains(x.Name))
            .ToList();
    }
}
