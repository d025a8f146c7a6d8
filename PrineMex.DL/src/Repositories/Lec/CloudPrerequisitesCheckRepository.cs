using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;

namespace PrineMex.DL.Repositories.Lec
{
    public class CloudPrerequisitesCheckRepository : RepositoryBase<CloudPrerequisitesCheck>, ICloudPrerequisitesCheckRepository
    {
        public CloudPrerequisitesCheckRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public Task<CloudPrerequisitesCheck> RetrievePrerequisites(string serverName, IDbContext context)
        {
            // The most recent check of this server (names match regardless of case), with its reasons;
            // null when the server has none.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return Task.FromResult(GetDbSet(contextManager.Context).Include(check => check.Reasons)
                    .Where(check => check.ServerName.ToLower() == serverName.ToLower())
                    .OrderByDescending(check => check.CheckStarted).ThenByDescending(check => check.CloudPrerequisitesCheckId)
                    .FirstOrDefault());
            }
        }

        public IEnumerable<CloudPrerequisitesCheck> GetAllCloudPrerequisites(string serverName, IDbContext context)
        {
            // Tracked, so the caller's changes are written by its SaveChanges.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Include(check => check.Reasons)
                    .Where(check => check.ServerName.ToLower() == serverName.ToLower())
                    .ToList();
            }
        }

        public void DeleteCloudPrerequisitesCheck(int cloudPrerequisitesCheckId, IDbContext context)
        {
            var check = FindById(cloudPrerequisitesCheckId, context);
            if (check != null)
                RemoveAndSaveMultiple(new[] { check }, context);
        }
    }
}
