/*
 * Reads and deletes LinuxGroup rows by asset id, with an option to read them without Entity
 * Framework change tracking.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxGroupRepository : RepositoryBase<LinuxGroup>, ILinuxGroupRepository
    {
        public LinuxGroupRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// disableTracking defaults to false, so callers get tracked entities unless they ask
        /// otherwise.
        /// </summary>
        public List<LinuxGroup> GetByAssetId(int assetId, IDbContext context, bool disableTracking = false)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                IQueryable<LinuxGroup> groups = GetDbSet(manager.Context);
                if (disableTracking)
                {
                    // With AsNoTracking the context does not track the returned groups, so edits
                    // to them are not picked up by its SaveChanges.
                    groups = groups.AsNoTracking();
                }
                return groups.Where<LinuxGroup>(p => p.AssetId == assetId)
                             .ToList<LinuxGroup>();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(p => p.AssetId == assetId, context);
        }
    }
}
