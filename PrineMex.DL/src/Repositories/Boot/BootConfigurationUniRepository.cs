/*
 * Finds boot configuration entries that no boot configuration refers to, and runs a raw SQL
 * command from SqlQueryConstants with a cutoff date and a loop limit as parameters. Both methods
 * wrap the given context in a ContextManager that is disposed when the method returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Boot;
using PrineMex.IDL.Boot;
using PrineMex.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Boot;

[CLSCompliant(false)]
public class BootConfigurationUniRepository : RepositoryBase<BootConfigurationUni>, IBootConfigurationUniRepository
{
    public BootConfigurationUniRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Unused means no boot configuration refers to the entry; the filter runs in the database and
    /// results are loaded before the context manager is disposed.
    /// </summary>
    public IEnumerable<BootConfigurationUni> GetUnusedBootConfigurationUnis(IDbContext dbContext)
    {
        using var ctxManager = new ContextManager(DbContextFactory, dbContext);
        return GetDbSet(ctxManager.Context)
           .Where(bootConfig => !bootConfig.BootConfigurations.Any())
           .ToList();
    }

    /// <summary>
    /// The cutoff is the current UTC time minus numberOfDays, so 30 gives a date 30 days ago. The
    /// loop limit comes from the OrphanedBootDataRemovalLoopLimit setting, with 10,000 as the
    /// fallback value.
    /// </summary>
    public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
    {
        // The context here must be an EF Core DbContext, because the raw command is run through a
        // cast to it.
        using var ctxManager = new ContextManager(DbContextFactory, dbContext);

        int loopLimit = ConfigurationReader.GetIntSetting("OrphanedBootDataRemovalLoopLimit", 10_000);
        var olderThan = DateTime.UtcNow.AddDays(-numberOfDays);

        ((DbContext)ctxManager.Context).Database.ExecuteSqlRaw(SqlQueryConstants.RemoveOrphanedBootConfigurationUnis,
            new SqlParameter(SqlParameterConstants.OlderThanDate, olderThan),
            new SqlParameter(SqlParameterConstants.LoopLimit, loopLimit)
        );
    }
}
