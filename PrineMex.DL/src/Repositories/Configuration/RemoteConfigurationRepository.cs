using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Configuration;

namespace PrineMex.DL.Repositories.Configuration
{
    /// <summary>
    /// The settings the cloud hands out (RemoteConfigurationMap), one row a key per category and environment (the
    /// environment stored by its name).
    /// </summary>
    public class RemoteConfigurationRepository : RepositoryBase<RemoteConfiguration>, IRemoteConfigurationRepository
    {
        public RemoteConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<RemoteConfiguration> GetAllForCategoryAndEnvironment(ConfigurationCategory category, ConfigurationEnvironment environment, IDbContext context)
        {
            var name = environment.ToString();
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Where(x => x.Category == category && x.Environment == name).ToList();
            }
        }

        public DateTime? GetLastChangedDateByUniqueKey(IDbContext context, ConfigurationCategory category, ConfigurationEnvironment environment, string key)
        {
            var name = environment.ToString();
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Where(x => x.Category == category && x.Environment == name && x.ConfigurationKey == key)
                    .Max(x => x.LastChanged);
            }
        }
    }
}
