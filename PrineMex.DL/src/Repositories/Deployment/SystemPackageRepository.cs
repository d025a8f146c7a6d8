/*
 * Reads SystemPackage rows by primary key through the repository base's FindById, with the
 * constructor only forwarding the context factory to the base.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories.Deployment
{
    public class SystemPackageRepository : RepositoryBase<SystemPackage>, ISystemPackageRepository
    {
        public SystemPackageRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public SystemPackage GetPackage(int packageId, IDbContext context)
        {
            return FindById(packageId, context);
        }
    }
}
