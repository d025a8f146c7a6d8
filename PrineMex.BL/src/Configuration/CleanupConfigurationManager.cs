/*
 * Stores cleanup configuration rows through a repository. Each public method opens its own context
 * from the injected factory. One method updates a given configuration, and the other replaces any
 * rows for a server name with a new row. In both, the repository changes are made on that context
 * and written by SaveChanges before the context manager is disposed at the end of the method.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.IBL.Configuration;
using PrineMex.IDL.Configuration;

namespace PrineMex.BL.Configuration;

public class CleanupConfigurationManager : ICleanupConfigurationManager
{
    private readonly ICleanupConfigurationRepository cleanupConfigurationRepository;
    private readonly IDbContextFactory dbContextFactory;

    public CleanupConfigurationManager(ICleanupConfigurationRepository cleanupConfigurationRepository, IDbContextFactory dbContextFactory)
    {
        // Both dependencies are required, so a null argument fails at construction rather than on
        // the first call.
        this.cleanupConfigurationRepository = cleanupConfigurationRepository ?? throw new ArgumentNullException(nameof(cleanupConfigurationRepository));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
    }

    public void UpdateAndSaveCleanupConfiguration(CleanupConfiguration configuration)
    {
        using ContextManager contextManager = new ContextManager(this.dbContextFactory, null, null, 22, "BL.Configuration.CleanupConfigurationManager", "UpdateAndSaveCleanupConfiguration");
        this.cleanupConfigurationRepository.Update(configuration, contextManager.Context);
        contextManager.SaveChanges();
    }

    public void ReCreateAndSaveCleanupConfiguration(string cleanupServer)
    {
        using ContextManager contextManager = new ContextManager(this.dbContextFactory, null, null, 29, "BL.Configuration.CleanupConfigurationManager", "UpdateAndSaveCleanupConfiguration");
        // The removal comes before the add on the same context. After SaveChanges a server keeps
        // only the new row, with every property except CleanupServer left as the type initializes
        // it. For example, two old rows for one server become one.
        this.cleanupConfigurationRepository.RemoveBy((CleanupConfiguration x) => x.CleanupServer == cleanupServer, contextManager.Context);
        this.cleanupConfigurationRepository.Add(new CleanupConfiguration
        {
            CleanupServer = cleanupServer
        }, contextManager.Context);
        contextManager.SaveChanges();
    }
}
