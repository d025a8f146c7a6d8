/*
 * Fetches the recognition configuration row for a ConfigurationEnvironment and reads its catalog
 * update timestamps. GetConfiguration works in the context the caller passes. The two timestamp
 * getters open their own ContextManager and return DateTime.MinValue when no row exists for that
 * environment.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Configuration;
using System;
using System.Linq;
namespace PrineMex.DL.Repositories.Configuration
{
    public class RecognitionConfigurationRepository : RepositoryBase<RecognitionConfiguration>, IRecognitionConfigurationRepository
    {
        public RecognitionConfigurationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public RecognitionConfiguration GetConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            // Both sides are cast to int, so rows are matched on the enum's underlying numeric
            // value. The result is null when no row matches.
            return base.FirstOrDefault(x => ((int)x.Environment) == ((int)environment), context);
        }

        public DateTime GetLastCatalogBrandModelOsUpdate(ConfigurationEnvironment environment)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory))
            {
                // With no matching row, the null-conditional yields null and ?? substitutes
                // DateTime.MinValue. The result is therefore earlier than any real update time.
                return base.FirstOrDefault(x => ((int)x.Environment) == ((int)environment), contextManager.Context)?.LastCatalogBrandModelOsUpdate ?? DateTime.MinValue;
            }
        }

        public DateTime GetLastCatalogSoftwareUpdate(ConfigurationEnvironment environment)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory))
            {
                return base.FirstOrDefault(x => ((int)x.Environment) == ((int)environment), contextManager.Context)?.LastCatalogSoftwareUpdate ?? DateTime.MinValue;
            }
        }
    }
}
