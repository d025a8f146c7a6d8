using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Represents an SystemRegistryRepository
    /// </summary>
    public class SystemRegistryRepository : RepositoryBase<SystemRegistry>, ISystemRegistryRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemRegistryRepository"/> class.
        /// </summary>
        public SystemRegistryRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        /// <summary>
        /// Retrieve all the Registry to scan.
        /// </summary>
        /// <returns></returns>
        public IList<SystemRegistry> GetAllRegistriesToScan(IDbContext context)
        {
            // The using block disposes the manager, even when GetAll throws.
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                // Returns every registry row, enabled or not; filtered scans use
                // GetEnabledRegistriesToScan.
                return GetAll(contextManager.Context);
            }
        }

        /// <summary>
        /// Retrieve all the enabled registries to scan.
        /// </summary>
        /// <returns></returns>
        public IList<SystemRegistry> GetEnabledRegistriesToScan(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                // The Enabled filter runs on the list GetAll returns, so all registry rows are
                // loaded before the disabled ones are dropped.
                return GetAll(contextManager.Context).Where(x => x.Enabled).ToList();
            }
        }
    }
}
