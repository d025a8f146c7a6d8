/*
 * Declares the repository contract for WindowsCluster entities, adding one cluster lookup by FQDN
 * to the base repository.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.WindowsCluster
{
    public interface IWindowsClusterRepository : IRepositoryBase<Domain.WindowsCluster.WindowsCluster>
    {
        /// <summary>
        /// The caller passes the database context on each call, so the caller chooses which context
        /// the lookup runs against.
        /// </summary>
        Domain.WindowsCluster.WindowsCluster GetWindowsClusterByFQDN(string fqdn, IDbContext context);
    }
}
