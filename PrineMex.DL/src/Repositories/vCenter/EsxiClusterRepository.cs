/*
 * Repository for EsxiCluster entities that adds nothing to the shared base, which takes the
 * context factory.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.vCenter
{
    public class EsxiClusterRepository : RepositoryBase<EsxiCluster>
    {
        public EsxiClusterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}
