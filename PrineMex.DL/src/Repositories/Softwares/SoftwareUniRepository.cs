using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Softwares;
using PrineMex.IDL.Softwares;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using IDbContext = Ralvorix.EF.Toolkit.IDbContext;
using IDbContextFactory = Ralvorix.EF.Toolkit.IDbContextFactory;

namespace PrineMex.DL.Repositories.Softwares
{
    /// <summary>
    /// The software catalogue (custom.SoftwareUni, SoftwareUniMap): what the Linux scan's save and the software
    /// managers look up and add.
    /// </summary>
    public class SoftwareUniRepository(IDbContextFactory dbContextFactory)
        : RepositoryBase<SoftwareUni>(dbContextFactory), ISoftwareUniRepository
    {
        public SoftwareUni GetBySoftwareDetails(string softwareName, string softwarePublisher, int osType, string applicationId, IDbContext context)
        {
            using var scope = new ContextManager(DbContextFactory, context);
            return GetDbSet(scope.Context).FirstOrDefault(x => x.SoftwareName == softwareName && x.SoftwarePublisher == softwarePublisher &&
                                                               x.OSType == osType && x.ApplicationId == applicationId);
        }

        public List<SoftwareUni> GetAllSoftwareUnis(IDbContext context)
        {
            using var scope = new ContextManager(DbContextFactory, context);
            return GetDbSet(scope.Context).ToList();
        }

        public List<SoftwareUni> GetSoftwareUnisByOsType(OsType osType, IDbContext context)
        {
            using var scope = new ContextManager(DbContextFactory, context);
            return GetDbSet(scope.Context).Where(x => x.OSType == (int)osType).ToList();
        }

        /// <summary>Catalogue entries older than the given days that no Windows, Linux or Mac software row uses (at most the given number).</summary>
        public IEnumerable<int> GetUnusedSoftwareUni(int numberOfDays, int topDeleteAmount, IDbContext dbContext)
        {
            using var scope = new ContextManager(DbContextFactory, dbContext);
            var before = System.DateTime.Now.AddDays(-numberOfDays);
            return GetDbSet(scope.Context)
                .Where(x => x.Added < before && !x.Softwares.Any() && !x.LinuxSoftwares.Any() && !x.MacApplications.Any())
                .Select(x => x.Id).Take(topDeleteAmount).ToList();
        }

        public void RemoveAndSaveMultiple(IEnumerable<int> ids, IDbContext context)
        {
            using var scope = new ContextManager(DbContextFactory, context);
            var idList = ids.ToList();
            RemoveMultiple(GetDbSet(scope.Context).Where(x => idList.Contains(x.Id)).ToList(), scope.Context);
            scope.Context.SaveChanges();
        }
    }
}
