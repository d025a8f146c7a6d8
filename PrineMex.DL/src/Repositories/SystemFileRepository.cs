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
    /// Represents an SystemFileRepository
    /// </summary>
    public class SystemFileRepository : RepositoryBase<SystemFile>, ISystemFileRepository
    {
         /// <summary>
        /// Initializes a new instance of the <see cref="SystemFileRepository"/> class.
        /// </summary>
        public SystemFileRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        /// <summary>
        /// Retrieve all the files to scan.
        /// </summary>
        /// <returns></returns>
        public IList<SystemFile> GetAllFilesToScan(IDbContext context)
        {
            // ContextManager gets the caller's context, which may be null; the using block
            // disposes the manager whatever GetAll returns or throws.
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                // Returns every file row, enabled or not; callers wanting only scan candidates use
                // GetEnabledFilesToScan.
                return GetAll(contextManager.Context);
            }
        }

        /// <summary>
        /// Retrieve all the enabled files to scan.
        /// </summary>
        /// <returns></returns>
        public IList<SystemFile> GetEnabledFilesToScan(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                // The Enabled filter runs on the list GetAll returns, so every file row is fetched
                // before the disabled ones are dropped.
                return GetAll(contextManager.Context).Where(x => x.Enabled).ToList();
            }
        }
    }
}
