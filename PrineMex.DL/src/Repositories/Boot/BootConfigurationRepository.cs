using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Boot;
using PrineMex.IDL.Boot;

namespace PrineMex.DL.Repositories.Boot;

public class BootConfigurationRepository : RepositoryBase<BootConfiguration>, IBootConfigurationRepository
{
    public BootConfigurationRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Returns the distinct ids, read into a list before the context behind them is released.
    /// </summary>
    public IEnumerable<int> GetAllDistinctBootConfigurationUniIds(IDbContext dbContext)
    {
        using var ctxManager = new ContextManager(DbContextFactory, dbContext);
        return GetDbSet(ctxManager.Context)
           .Select(bootConfig => bootConfig.BootConfigurationUniId)
           .Distinct()
           .ToList();
    }
}
