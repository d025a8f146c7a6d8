using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;

namespace PrineMex.DL.Repositories.Lec
{
    /// <summary>
    /// The site's other installations as the cloud lists them (CloudSiteInstallationMap). An OT installation is one
    /// whose Type is "OT".
    /// </summary>
    public class CloudSiteInstallationRepository : RepositoryBase<CloudSiteInstallation>, ICloudSiteInstallationRepository
    {
        public CloudSiteInstallationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public bool GetHasOtInstall(IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Any(installation => installation.Type == "OT");
            }
        }

        public CloudSiteInstallation GetCloudSiteInstallationByNameAndDescription(string name, string description, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).FirstOrDefault(installation => installation.DisplayName == name && installation.Description == description);
            }
        }
    }
}
